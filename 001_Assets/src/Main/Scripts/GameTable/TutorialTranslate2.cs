/*
 * Reads the localized HelpInfo file into a Hashtable from id to a title and text pair, split on
 * '$', and returns entries by id.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class TableTutorialTranslate2 
{
	public string sub;
	public string text;
	
	public static Hashtable table = new Hashtable();
	
	public static void Read()
	{
		// clear
		table.Clear();
		
		//read file
		string[] lines = TxtReader.Read("GameText/" + Global.LocalPath, "HelpInfo", MyGameSetting.Read_Type);
		
		//start read
		for(int i=0 ; i<lines.Length ; ++i)
		{
			if(lines[i].Length <= 1) return;
			
			string[] buf = lines[i].Split('$');
			TableTutorialTranslate2 data = new TableTutorialTranslate2();
			int j = 0;
			
			int id = int.Parse(buf[j++]);
			data.sub = buf[j++];
			data.text = buf[j++];
			
			// Add throws if an id repeats.
			table.Add(id, data);
		}
	}

	public static TableTutorialTranslate2 GetData(int id)
	{
		// A missing id only logs a warning; the Hashtable lookup below then returns null.
		if(!table.ContainsKey(id))
			Debug.LogWarning("*TableTutorialTranslate2 Warning - GetData fail can't find id : " + id);
		
		return table[id] as TableTutorialTranslate2;
	}
}
