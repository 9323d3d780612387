/*
 * Loads trait text from the localized Skill file and finds entries by id with a linear scan. Each
 * '$'-separated line gives an id, a name, value text, a short description and a full description.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class TableTraitTranslate
{
	public int id;
	public string name;
	public string valueDesc;
	public string simpleDesc;
	public string fullDesc;
	
	public static List<TableTraitTranslate> datas = new List<TableTraitTranslate>();
		
	public static void Read()
	{
		// clear
		datas.Clear();
		
		// read file
		string[] lines = TxtReader.Read("GameText/" + Global.LocalPath, "Skill", "#", MyGameSetting.Read_Type);
		//start read
		for(int i=0 ; i<lines.Length ; ++i)
		{
			// A line of one character or less ends the whole read.
			if(lines[i].Length <= 1) return;
			
			// Fields are split on '$', so the text columns can contain commas.
			string[] buf = lines[i].Split('$');
			TableTraitTranslate data = new TableTraitTranslate();
			int j = 0;
			data.id = int.Parse(buf[j++]);
			data.name = buf[j++];
			data.valueDesc = buf[j++];
			data.simpleDesc = buf[j++];
			data.fullDesc = buf[j++];
			datas.Add(data);
		}
	}
	
	public static TableTraitTranslate GetData(int id)
	{
		for(int i=0 ; i<datas.Count ; ++i)
		{
			if(datas[i].id == id)
			{
				return datas[i];
			}
		}
		
		// A missing id is logged as an error and null is returned.
		Debug.LogError("*TableTraitTranslate GetData error : " + id + " doesn't exist");
		return null;
	}
}
