/*
 * Builds shop item records from a comma-separated file in which consecutive rows sharing an id
 * form one item with up to two purchase options. The first row of a group sets the shared fields
 * and option 0, and the next row fills option 1. GetData finds an item by id, and GetNewOpen
 * collects the ids that unlock at a stage.
 */
#pragma warning disable 109
using System;
[Serializable]
public class TableCommodity 
{
	public TableCommodity () {
		purchaseType = new Int32[2];
		commodityType = new Int32[2];
		oneBuy = new Int32[2];
		price = new Int32[2];
	}
	public Int32 id;
	public Int32 itemID;
	public Int32[] purchaseType ;
	public string atlasName;
	public string spriteName;
	public Int32[] commodityType ;
	public Int32[] oneBuy ;
	public Int32[] price ;
	public Int32 openStage;
	[System.NonSerialized]
	public static System.Collections.Generic.List<TableCommodity>  list= new System.Collections.Generic.List<TableCommodity>() ;
	public static  void  Read () 
	{
		list.Clear ();
		string [] text  = TxtReader.Read( "GameText/common/", "ShopItemData", MyGameSetting.Read_Type);
		TableCommodity  tableCommodity  = new TableCommodity ();
		// preId starts at -1 so the first row always opens a new record; preIndex counts the rows
		// inside the current id group.
		int  preId  = -1;
		int  preIndex  = 0;
		int  a  = 0;
		int  i  = 0;
		while ( i  < text.Length)
		{
			if ( text [ i ].Length > 0 ){
				a = 0;
				string [] result  = (string[])(text [ i ].Split (','));
				int  id  = ((Int32) Int32.Parse(result [ a ++]));
				// Grouping only works when rows with the same id are adjacent; a repeat that is
				// not adjacent creates a second record.
				if ( preId != id ){
					preId = id;
					preIndex = 0;
					tableCommodity = new TableCommodity ();
					list.Add (tableCommodity);
					tableCommodity.id = id;
					tableCommodity.itemID = ((Int32) Int32.Parse(result [ a ++]));
					tableCommodity.purchaseType [ preIndex ] = ((Int32) Int32.Parse(result [ a ++]));
					tableCommodity.atlasName = result [ a ++];
					tableCommodity.spriteName = result [ a ++];
				}
				else {
					// Skips the item id, atlas and sprite columns so that later rows keep the same
					// column layout; their values are ignored.
					++a;
					tableCommodity.purchaseType [ preIndex ] = ((Int32) Int32.Parse(result [ a ++]));
					++a;
					++a;
				}
				tableCommodity.commodityType [ preIndex ] = ((Int32) Int32.Parse(result [ a ++]));
				tableCommodity.oneBuy [ preIndex ] = ((Int32) Int32.Parse(result [ a ++]));
				tableCommodity.price [ preIndex ] = ((Int32) Int32.Parse(result [ a ++]));
				// Every row overwrites openStage, so the last row of a group sets it.
				tableCommodity.openStage = ((Int32) Int32.Parse(result [ a ++]));
				// A third row with the same id would make preIndex 2 and overflow the two-element
				// arrays, which throws IndexOutOfRangeException.
				preIndex++;
				i++;
				continue;
			}
			break;
		}
	}
	public static  TableCommodity  GetData ( int  id  ) 
	{
		int  i  = 0;
		while ( i  < list.Count)
		{
			if ( list [ i ].id == id ){
				return list [ i ];
			}
			i++;
		}
		UnityEngine.Debug.LogWarning("* TableCommodity GetData warning - "+id+" doesn\'t exist");
		return null;
	}
	public static  void  GetNewOpen ( int  stageID  ,   System.Collections.Generic.List<Int32> listStuff  ) 
	{
		int  i  = 0;
		while ( i  < list.Count)
		{
			// Matching ids are appended to the caller's list, which is not cleared first.
			if ( list [ i ].openStage == stageID ){
				listStuff.Add (list [ i ].id);
			}
			i++;
		}
	}
}
