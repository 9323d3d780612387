/*
 * Loads localized weapon text from Weapone_text, split on '$', into a list and finds entries by
 * id. The third field is a ';'-separated list that is stored in detail.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TableWeaponTranslate 
{
	//id,name,attribute info(group),desc
	public int id;
	public string name;
	/// <summary>
	/// Fixed at five slots; slots with no text stay null.
	/// </summary>
	public string[] detail = new string[5];
	public string desc;
	
	public static List<TableWeaponTranslate> list = new List<TableWeaponTranslate>();
	
	public static void Read()
	{
		// clear
		list.Clear();
		
		//read file
		string[] lines = TxtReader.Read("GameText/" + Global.LocalPath, "Weapone_text", "#", MyGameSetting.Read_Type);
		
		//start read
		for(int i=0 ; i<lines.Length ; ++i)
		{
			// A line of one character or less ends the read.
			if(lines[i].Length <= 1) return;
			string[] buf = lines[i].Split('$');
			TableWeaponTranslate data = new TableWeaponTranslate();
			int j = 0;
			
			data.id = int.Parse(buf[j++]);
			data.name = buf[j++];
			{//detail data
				string[] subbuf = buf[j++].Split(';');
				// Each ';' part goes into the slot at the same position, so "A;B" fills detail[0]
				// and detail[1]. More than five parts would go past the end of the array.
				for(int k=0 ; k<subbuf.Length ; ++k)
					data.detail[k] = subbuf[k];
			}
			data.desc = buf[j++];
		
			list.Add(data);
		}
	}
	
	public static TableWeaponTranslate GetData(int id)
	{
		for(int i=0 ; i<list.Count ; ++i)
		{
			if(list[i].id == id)
			{
				return list[i];
			}
		}
		Debug.LogWarning("*TableWeaponTranslate - can't find id : " + id);
		return null;
	}
}
