/*
 * Loads the level-to-experience table from comma-separated lines into a static dictionary, and
 * answers lookups by level with -1 for a level that is not in the table.
 */
#pragma warning disable 109
using System;
[Serializable]
public class TableCharacterUp 
{
	public Int32 lv;
	public Int32 exp;
	[System.NonSerialized]
	public static System.Collections.Generic.Dictionary<Int32,Int32>  table= new System.Collections.Generic.Dictionary<Int32,Int32>() ;
	public static  void  Read () 
	{
		if ( table.Count > 0 ){
			table.Clear ();
		}
		string [] text  = TxtReader.Read( "GameText/common/", "RoleUpData", MyGameSetting.Read_Type);
		int  I  = 0;
		while ( I  < text.Length)
		{
			if ( text [ I ].Length > 1 ){
				string [] result  = (string[])(text [ I ].Split (','));
				// Dictionary.Add throws on a duplicate level, so each level may appear only once;
				// any fields after the second are ignored.
				table.Add (Int32.Parse(result [ 0 ]) , Int32.Parse(result [ 1 ])); 
				I++;
				continue;
			}
			break;
		}
	}
	public static  int  GetData ( int  lv  ) 
	{
		if ( table.ContainsKey (lv) ){
			return table [ lv ];
		}
		return -1;
	}
}
