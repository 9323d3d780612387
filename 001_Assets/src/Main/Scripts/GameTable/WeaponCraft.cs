/*
 * Describes the cost of crafting a weapon. WeaponRequireMaterial holds two material ids with their
 * quantities, gold, gem and two weapon ids. TableWeaponCraft loads one such record per weapon id
 * from Weapone_craft and returns it by id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class WeaponRequireMaterial
{
	public int[] idStuff = new int[2];
	public int[] quantity = new int[2];
	public int[] idWeapon = new int[2];
	public int gold;
	public int gem;
	
	/// <summary>
	/// Clones the arrays so that this object and src no longer share them; the integer fields copy
	/// by value.
	/// </summary>
	public virtual void Assign(WeaponRequireMaterial src)
	{
		idStuff = ((int[])src.idStuff.Clone());
		quantity = ((int[])src.quantity.Clone());
		idWeapon = ((int[])src.idWeapon.Clone());
		gold = src.gold;
		gem = src.gem;
	}
}

[System.Serializable]
public class TableWeaponCraft 
{
	//id,g1,g1num,g2,g2num,cost_coin,cost_diamond,w1,w2
	public int id;
	public WeaponRequireMaterial require = new WeaponRequireMaterial();
	
	public static List<TableWeaponCraft> list = new List<TableWeaponCraft>();
	
	public static void Read()
	{
		// clear
		list.Clear();
		
		//read file
		string[] lines = TxtReader.Read("GameText/common/", "Weapone_craft", MyGameSetting.Read_Type);
		
		//start read
		for(int i=0 ; i<lines.Length ; ++i)
		{
			// A line of one character or less ends the read.
			if(lines[i].Length <= 1) return;
			
			string[] buf = lines[i].Split(',');
			TableWeaponCraft item = new TableWeaponCraft();
			int j = 0;
			
			item.id = int.Parse(buf[j++]);
			// Materials are read as id-then-quantity pairs, filling slots 0 and 1.
			for(int k=0 ; k<2 ; ++k)
			{
				item.require.idStuff[k] = int.Parse(buf[j++]);
				item.require.quantity[k] = int.Parse(buf[j++]);
			}
			item.require.gold = int.Parse(buf[j++]);
			item.require.gem = int.Parse(buf[j++]);
			for(int k=0 ; k<2 ; ++k)
				item.require.idWeapon[k] = int.Parse(buf[j++]);

			list.Add(item);
		}
	}
	
	public static WeaponRequireMaterial GetData(int id)
	{
		for(int i=0 ; i<list.Count ; ++i)
		{
			if(list[i].id == id)
			{
				// Returns the stored object itself, so any edits by the caller change the table.
				// Calling Assign on a new instance gives an independent copy.
				return list[i].require;
			}
		}
		Debug.LogWarning("*TableWeaponCraft - can't find id : " + id);
		return null;
	}
}
