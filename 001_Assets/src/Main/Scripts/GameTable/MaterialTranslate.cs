/*
 * Loads id-to-name pairs from the localized Loot_text file and looks names up by id. Each entry is
 * kept as a TableWeaponTranslate object with only its id and name filled.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TableMaterialTranslate 
{
	public int id;
	public string name;
	
	public static List<TableWeaponTranslate> list = new List<TableWeaponTranslate>();
	
	public static void Read()
	{
		// clear
		list.Clear();

		//read file
		string[] lines = TxtReader.Read("GameText/" + Global.LocalPath, "Loot_text", MyGameSetting.Read_Type);
		
		//start read
		for(int i=0 ; i<lines.Length ; ++i)
		{
			// A line of one character or less ends the whole read, so rows after it are never
			// loaded.
			if(lines[i].Length <= 1) return;
			string[] buf = lines[i].Split(',');
			TableWeaponTranslate data = new TableWeaponTranslate();
			int j = 0;
			
			data.id = int.Parse(buf[j++]);
			data.name = buf[j++];
			list.Add(data);
		}
	}
	
	public static string GetData(int id)
	{
		for(int i=0 ; i<list.Count ; ++i)
		{
			if(list[i].id == id)
			{
				return list[i].name;
			}
		}
		// A missing id logs a warning and returns an empty string rather than null.
		Debug.LogWarning("*TableMaterialTranslate - can't find id : " + id);
		return string.Empty;
	}
}
