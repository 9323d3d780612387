/*
 * Reads player level data from three comma-separated lines laid out by column: line one holds
 * strength, line two friend and line three exp. Column i gives the values for list index i.
 */
#pragma warning disable 109
using System;
[Serializable]
public class MemberUpTable 
{
	public Int32 strength;
	public Int32 exp;
	public Int32 friend;
	[System.NonSerialized]
	public static System.Collections.Generic.List<MemberUpTable>  list= new System.Collections.Generic.List<MemberUpTable>() ;
	public static  void  Read () 
	{
		list.Clear ();
		string [] text  = TxtReader.Read( "GameText/common/", "PlayerUpData", MyGameSetting.Read_Type);
		string [] result  = (string[])(text [ 0 ].Split (','));
		string [] result2  = (string[])(text [ 1 ].Split (','));
		string [] result3  = (string[])(text [ 2 ].Split (','));
		int  i  = 0;
		// The column count comes from the first line, so a shorter second or third line throws
		// IndexOutOfRangeException.
		while ( i  < result.Length)
		{
			MemberUpTable data  = new MemberUpTable ();
			data.strength = (Int32.Parse(result [ i ])); 
			data.friend = (Int32.Parse(result2 [ i ])); 
			data.exp = (Int32.Parse(result3 [ i ])); 
			list.Add (data);
			i++;
		}
	}
	public static  MemberUpTable  GetData ( int  lv  ) 
	{
		// Levels past the end of the table are clamped to the last entry; an empty list or a
		// negative lv still gives an invalid index.
		int  index  = UnityEngine.Mathf.Min(lv, list.Count - 1);
		return list [ index ];
	}
}
