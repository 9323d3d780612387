/*
 * Maps each character id to a list of story-line numbers read from a comma-separated file, and
 * GetStoryLine returns the entry at a given stage. Read fills the static list that GetStoryLine
 * scans, so it must run first.
 */
#pragma warning disable 109
using System;
[Serializable]
public class TableCharacterStoryLine 
{
	public TableCharacterStoryLine () {
		listLine = new System.Collections.Generic.List<Int32> ();
	}
	public Int32 character;
	public System.Collections.Generic.List<Int32 > listLine ;
	[System.NonSerialized]
	public static System.Collections.Generic.List<TableCharacterStoryLine>  datas= new System.Collections.Generic.List<TableCharacterStoryLine>() ;
	public static  void  Read () 
	{
		datas.Clear ();
		string [] text  = TxtReader.Read( "GameText/common/", "RoleStory", MyGameSetting.Read_Type);
		int  i  = 0;
		while ( i  < text.Length)
		{
			// Parsing stops at the first empty line, and any later rows are skipped.
			if ( text [ i ].Length > 0 ){
				string [] result  = (string[])(text [ i ].Split (','));
				TableCharacterStoryLine data  = new TableCharacterStoryLine ();
				data.character = (Int32) Int32.Parse(result [ 0 ]) ; 
				int  j  = 1;
				while ( j  < result.Length)
				{
					data.listLine.Add (Int32.Parse(result [ j ])); 
					j++;
				}
				datas.Add (data);
				i++;
				continue;
			}
			break;
		}
	}
	public static  int  GetStoryLine ( int  character  ,   int  stage  ) 
	{
		int  i  = 0;
		while ( i  < datas.Count)
		{
			if ( datas [ i ].character == character ){
				// A stage past the end of a found character's list returns 0 without a warning;
				// only a missing character is logged, and that case also returns 0.
				if ( datas [ i ].listLine.Count > stage ){
					return datas [ i ].listLine [ stage ];
				}
				return 0;
			}
			i++;
		}
		UnityEngine.Debug.LogWarning("*TableCharacterStoryLine GetStoryLine - no character : "+character);
		return 0;
	}
}
