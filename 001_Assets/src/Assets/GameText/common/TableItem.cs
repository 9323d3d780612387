/*
 * Loads item rows from the ItemData text into a static list and finds them by id. Read clears the
 * list, then parses four comma-separated columns per line until the first empty line.
 */
#pragma warning disable 109
using System;
[Serializable]
public class TableItem 
{
	public Int32 id;
	public Int32 type;
	public Single cd;
	public Int32 maxCarry;
	[System.NonSerialized]
	public static System.Collections.Generic.List<TableItem>  list= new System.Collections.Generic.List<TableItem>() ;
	public static  void  Read () 
	{
		list.Clear ();
		string [] text  = TxtReader.Read( "GameText/common/", "ItemData", MyGameSetting.Read_Type);
		int  i  = 0;
		while ( i  < text.Length)
		{
			if ( text [ i ].Length > 0 ){
				TableItem data  = new TableItem ();
				int  a  = 0;
				string [] result  = (string[])(text [ i ].Split (','));
				data.id = (Int32) Int32.Parse(result [ a ++]) ; 
				data.type = (Int32) Int32.Parse(result [ a ++]) ; 
				// Invariant culture keeps decimal cooldowns parsing the same on every locale.
				data.cd = Single.Parse(result [ a ++], System.Globalization.CultureInfo.InvariantCulture) ; 
				data.maxCarry = (Int32) Int32.Parse(result [ a ++]) ; 
				list.Add (data);
				i++;
				continue;
			}
			break;
		}
	}
	/// <summary>
	/// Linear scan returning the first id match; a missing id only logs a warning and returns null,
	/// so callers must check.
	/// </summary>
	public static  TableItem  GetData ( int  id  ) 
	{
		int  i  = 0;
		while ( i  < list.Count)
		{
			if ( list [ i ].id == id ){
				return list [ i ];
			}
			i++;
		}
		UnityEngine.Debug.LogWarning("* TableItem GetData warning - "+id+" doesn\'t exist");
		return null;
	}
}
