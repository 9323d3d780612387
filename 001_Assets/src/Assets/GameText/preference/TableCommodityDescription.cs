/*
 * Loads localized shop item names and descriptions from a '#'-delimited file into a static
 * Hashtable keyed by id. GetData returns the entry, or null with a warning. Each '$'-split line
 * gives id, name and description, and reading stops at the first line of five characters or fewer.
 */
#pragma warning disable 109
using System;
[Serializable]
public class TableCommodityDescription 
{
	public string name;
	public string des;
	[System.NonSerialized]
	public static System.Collections.Hashtable  table= new System.Collections.Hashtable() ;
	public static  void  Read () 
	{
		table.Clear ();
		string [] text  = TxtReader.Read( "GameText/" + Global.LocalPath, "ShopItem", "#", MyGameSetting.Read_Type);
		int  i  = 0;
		while ( i  < text.Length)
		{
			if ( text [ i ].Length > 5 ){
				TableCommodityDescription data  = new TableCommodityDescription ();
				int  index  = 0;
				string [] result  = (string[])(text [ i ].Split ('$'));
				int  j  = ((Int32) Int32.Parse(result [ index  ++]));
				data.name = result [ index ++];
				data.des = result [ index ++];
				// Assigning through the indexer lets a repeated id replace the earlier entry
				// instead of throwing.
				table [ j  ] = data ;
				i++;
				continue;
			}
			break;
		}
	}
	public static  TableCommodityDescription  GetData ( int  id  ) 
	{
		TableCommodityDescription  data  = table [ id  ] as TableCommodityDescription;
		if ( data == null ){
			UnityEngine.Debug.LogWarning("* TableCommodityDescription GetData warning - "+id+" doesn\'t exist");
		}
		return data;
	}
}
