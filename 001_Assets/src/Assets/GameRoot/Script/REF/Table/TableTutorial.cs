/*
 * Loads tutorial rows from a comma-separated text resource into a static table keyed by id; Read
 * must run before either lookup, and both lookups return null when nothing matches.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TableTutorial {
	public int 		id; 	
	public bool		hasWindow;
	public string	spriteName;
	public int		triggerMemberLv;
	public int		triggerCharacterLv;
	public int		triggerStage;
	public int		reward;
	public int	gold;
	public int	gem;
	public int		section;

	
	[System.NonSerialized]
	public static System.Collections.Hashtable table = new System.Collections.Hashtable();
	public static void Read() {
		table.Clear();
		
		string[] line = TxtReader.Read( "GameText/common/", "Tutorial", (TxtReader.ReaderType)MyGameSetting.Read_Type);
		for(int i=0; i<line.Length; i++) {
			// A line of one character or fewer ends the whole read, so any rows after it are not
			// loaded.
			if(line[i].Length <= 1) return;
			
			string[] s = line[i].Split(',');
			
			TableTutorial c;
			c = new TableTutorial();
			int _i = 0;
			c.id = int.Parse(s[_i++]);
			// Only a column value of 2 sets the flag; 0 or 1 give false.
			c.hasWindow = int.Parse(s[_i++]) == 2;
			c.spriteName = s[_i++];
			c.triggerMemberLv = int.Parse(s[_i++]);
			c.triggerCharacterLv = int.Parse(s[_i++]);
			c.triggerStage = int.Parse(s[_i++]);
			c.reward = int.Parse(s[_i++]);
			
			c.gold = int.Parse(s[_i++]);
			c.gem = int.Parse(s[_i++]);
			
			c.section = int.Parse(s[_i++]);

			// Hashtable.Add throws on a repeated id.
			table.Add(c.id, c);
		}
	}
	
	public static TableTutorial GetData(int id) {
		if(table.ContainsKey(id) == false) Debug.LogWarning("*TableTutorial Warning - GetData fail can't find id : " + id);
		return table[id] as TableTutorial;
	}
	
	public static TableTutorial GetDataUseSection(int section) {
		foreach(System.Collections.DictionaryEntry i in table) {
			TableTutorial j = i.Value as TableTutorial;
			// Hashtable order is unspecified, so when several rows share a section, any one of
			// them may be returned.
			if(j.section == section) return j;
		}
		Debug.LogWarning("*TableTutorial Warning - GetDataUseSection fail can't find section : " + section);
		return null;
	}
}
