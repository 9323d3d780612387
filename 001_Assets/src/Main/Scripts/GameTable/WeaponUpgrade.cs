/*
 * Loads weapon upgrade costs from Weapone_upgrade, one row per quality and level pair, and returns
 * the material requirement for a given pair.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class TableWeaponUpgrade
{
	//g quality,lv,g1,g1num,g2,g2num,cost_coin,cost_diamond
	public int quality;
	public int lv;
	public WeaponRequireMaterial require = new WeaponRequireMaterial();

	
	public static List<TableWeaponUpgrade> list = new List<TableWeaponUpgrade>();
	
	public static void Read()
	{
		// clear
		list.Clear();
		
		//read file
		string[] lines = TxtReader.Read("GameText/common/", "Weapone_upgrade", MyGameSetting.Read_Type);
		
		//start read
		for(int i=0 ; i<lines.Length ; ++i)
		{
			if(lines[i].Length <= 1) return;
			
			string[] buf = lines[i].Split(',');
			TableWeaponUpgrade item = new TableWeaponUpgrade();
			int j = 0;

			item.quality = int.Parse(buf[j++]);
			item.lv = int.Parse(buf[j++]);
			// Uses the same id-then-quantity order as crafting. idWeapon is not read here, so it
			// keeps its initial zeros.
			for(int k=0 ; k<2 ; ++k)
			{
				item.require.idStuff[k] = int.Parse(buf[j++]);
				item.require.quantity[k] = int.Parse(buf[j++]);
			}
			item.require.gold = int.Parse(buf[j++]);
			item.require.gem = int.Parse(buf[j++]);

			list.Add(item);
		}
	}
	
	/// <summary>
	/// Both quality and lv must match, and the first matching row wins.
	/// </summary>
	public static WeaponRequireMaterial GetData(int quality, int lv)
	{
		for(int i=0 ; i<list.Count ; ++i)
		{
			if(list[i].quality == quality && list[i].lv == lv)
			{
				// The stored object is returned, not a copy, so any changes the caller makes
				// affect the table.
				return list[i].require;
			}
		}

		// No match returns null without any log.
		return null;
	}
}
