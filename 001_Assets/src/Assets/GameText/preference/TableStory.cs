/*
 * Loads the stories for one story line from a localized '#'-delimited file into a static list,
 * replacing anything loaded before. Each '$'-split row supplies an id, a title, start text, two
 * encoded dialog blocks and end text. ReadDialog decodes a dialog block into DialogInfo entries,
 * and GetData scans the list by id.
 */
#pragma warning disable 109
using System;
[Serializable]
public class TableStory 
{
	public TableStory () {
		title = string.Empty;
		startStory = string.Empty;
		endStory = string.Empty;
		startDialog = new System.Collections.Generic.List<DialogInfo>();
		endDialog = new System.Collections.Generic.List<DialogInfo>();
	}
	public Int32 id;
	public string title;
	public string startStory;
	public string endStory;
	public System.Collections.Generic.List<DialogInfo > startDialog ;
	public System.Collections.Generic.List<DialogInfo > endDialog ;
	[System.NonSerialized]
	public static System.Collections.Generic.List<TableStory>  list= new System.Collections.Generic.List<TableStory>() ;
	public static  System.Collections.Generic.List<DialogInfo>  ReadDialog ( string  text  ) 
	{
		System.Collections.Generic.List<DialogInfo>  result  = new System.Collections.Generic.List<DialogInfo>();
		// Text of length 0 or 1 yields an empty list.
		if ( text.Length > 1 ){
			// Entries are separated by both '>' and '<', so splitting on one and then the other
			// gives the entry strings; fragments of one character or less are skipped.
			string [] lineArray  = (string[])(text.Split ('>'));
			int  i  = 0;
			while ( i  < lineArray.Length)
			{
				string [] dataArray  = lineArray [ i ].Split ('<');
				int  j  = 0;
				while ( j  < dataArray.Length)
				{
					if ( dataArray [ j ].Length <= 1 ){
						j++;
						continue ;
					}
					DialogInfo data  = new DialogInfo ();
					string [] array  = (string[])(dataArray [ j ].Split ('&'));
					// An entry with fewer than four '&' fields is logged with the whole block and
					// dropped; the second field must parse as an integer, and only 1 sets loud.
					if ( array.Length < 4 ){
						UnityEngine.Debug.Log(text);
					}
					else {
						data.role = array [ 0 ];
						data.loud = Int32.Parse(array [ 1 ]) == 1;
						data.name = array [ 2 ];
						data.text = array [ 3 ];
						result.Add (data);
					}
					j++;
				}
				i++;
			}
		}
		return result;
	}
	public static  void  Read ( int  line  ) 
	{
		list.Clear ();
		// A line number of zero or less leaves the list empty and reads no file.
		if ( line <= 0 ){
			return ;
		}
		string [] text  = TxtReader.Read( "GameText/" + Global.LocalPath, "Story" + line, "#", MyGameSetting.Read_Type);
		int  i  = 0;
		while ( i  < text.Length)
		{
			if ( text [ i ].Length > 1 ){
				int  a  = 0;
				string [] result  = (string[])(text [ i ].Split ('$'));
				TableStory data  = new TableStory ();
				data.id = (Int32) Int32.Parse(result [ a ++]) ; 
				data.title = result [ a ++];
				data.startStory = result [ a ++];
				// Columns are read in a fixed order: the start dialog comes before the end dialog,
				// and the end story text comes last.
				data.startDialog = ReadDialog ( result [ a ++] ) ;
				data.endDialog = ReadDialog ( result [ a ++] ) ;
				data.endStory = result [ a ++];
				list.Add (data);
				i++;
				continue;
			}
			break;
		}
	}
	public static  TableStory  GetData ( int  id  ) 
	{
		int  i  = 0;
		while ( i  < list.Count)
		{
			if ( list [ i ].id == id ){
				return list [ i ];
			}
			i++;
		}
		UnityEngine.Debug.LogError("*TableStory GetData error : "+id+" doesn\'t exist");
		return null;
	}
}
