/*
 * Loads SkillCost rows into a Hashtable keyed by id. Each entry holds up to max (2) sets of level,
 * purchase type and price, filled in row order.
 */
using UnityEngine;
using System.Collections;
using System;



[System.Serializable]
public class TableTraitPrice 
{
	static int max = 2;
	public int index;
	public int[] lv;
	public int[] purchaseType;
	public int[] price;

	public static Hashtable datas = new Hashtable();
	
	public TableTraitPrice()
	{		
		lv = new int[max];
		purchaseType = new int[max];
		price = new int[max];
	}
	
	public static void Read()
	{
		// clear
		datas.Clear();
		
		//read file
		string[] lines = TxtReader.Read("GameText/common/", "SkillCost", MyGameSetting.Read_Type);
		
		//start read
		TableTraitPrice item = null;
		// index counts rows within the current id and resets to 0 when a new id begins. For
		// example, two consecutive rows for id 7 fill slots 0 and 1; a third would go past the
		// arrays.
		int index = 0;
		int indexPrev = -1;
		for(int i=0 ; i<lines.Length ; ++i)
		{
			if(lines[i].Length <= 0) return;
			
			string[] buf = lines[i].Split(',');
			int j = 0;
			int id = int.Parse(buf[j++]);
			
			if(indexPrev != id)
			{
				index = 0;
				indexPrev = id;
				item = new TableTraitPrice();
				item.index = indexPrev;
				// Indexer assignment replaces an earlier entry with the same id instead of
				// throwing.
				datas[item.index] = item;
			}

			item.lv[index] = int.Parse(buf[j++]);
			item.purchaseType[index] = int.Parse(buf[j++]);
			item.price[index] = int.Parse(buf[j++]);
			
			++index;
		}
	}
	
	public static TableTraitPrice GetData(int index)
	{
		// Returns null when the index is absent.
		return datas[index] as TableTraitPrice;
	}
}
