/*
 * Parses the localized StageDescription file into a Hashtable keyed by stage id and returns
 * entries by id. Each comma-separated line carries the id, a subtitle, a description, a
 * level;weapon suggestion pair and a ';' list of loot ids.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TableStageDescription 
{
	public int id;
	public string strSub;
	public string strDesc;
	public string strSuggestLv;
	public string strSuggestWeapon;
	public int[] lootID;

	public static Hashtable table = new Hashtable();
	
	public static void Read()
	{
		// clear
		table.Clear();
		
		
		//read file
		string[] lines = TxtReader.Read("GameText/" + Global.LocalPath, "StageDescription", MyGameSetting.Read_Type);
		
		//start read
		for(int i=0 ; i<lines.Length ; ++i)
		{
			// An empty line stops the read, so later lines are skipped.
			if(lines[i].Length <= 0) return;
			
			string[] buf = lines[i].Split(',');
			TableStageDescription data = new TableStageDescription();
			int j = 0;

			data.id = int.Parse(buf[j++]);
			data.strSub = buf[j++];
			data.strDesc = buf[j++];
			// The fourth column must contain a ';'. For example, "10;Sword" gives level "10" and
			// weapon "Sword"; without the ';', substring[1] is out of range.
			string[] substring = buf[j++].Split(';');
			data.strSuggestLv = substring[0];
			data.strSuggestWeapon = substring[1];
			
			substring = buf[j++].Split(';');
			data.lootID = new int[substring.Length];
			for(int k=0; k<substring.Length; ++k)
			{
				data.lootID[k] = int.Parse(substring[k]);
			}
			
			// Hashtable.Add throws on a repeated stage id.
			table.Add(data.id, data);
		}
	}
	
	public static TableStageDescription GetData(int id)
	{
		// A Hashtable returns null for an absent key, so a missing id logs an error and the method
		// returns null.
		if(table[id] == null)
			Debug.LogError("TableStageDescription - GetData error : Can't find id " + id);
		
		return table[id] as TableStageDescription;
	}
}
