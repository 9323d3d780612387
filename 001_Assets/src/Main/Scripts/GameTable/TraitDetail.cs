/*
 * Builds trait entries from the SkillData table, merging consecutive rows that share an id into
 * one entry with one value per row; GetData returns the first match or null.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class TableTraitDetail
{
	public int id;
	public string atlasName;
	public string spriteName;
	public int type;
	public float[] value = new float[2];
	
	public static List<TableTraitDetail> datas = new List<TableTraitDetail>();
		
	public static void Read()
	{
		// clear
		datas.Clear();
		
		//read file
		string[] lines = TxtReader.Read("GameText/common/", "SkillData", MyGameSetting.Read_Type);
		TableTraitDetail item = null;
		int id, index, indexPrev = -1;
		index = 0;
				
		//start read
		for(int i=0 ; i<lines.Length ; ++i)
		{
			if(lines[i].Length <= 0) return;
			
			string[] buf = lines[i].Split(',');
			int j = 0;
			id = int.Parse(buf[j++]);

			// A new id starts an entry and reads columns 1 to 3; a repeat of the previous id
			// reuses item and skips those columns.
			if(indexPrev != id)
			{
				indexPrev = id;
				index = 0;
				item = new TableTraitDetail();
				item.id = indexPrev;
				item.type = int.Parse(buf[j++]);
				item.atlasName = buf[j++];
				item.spriteName = buf[j++];
				datas.Add(item);
			}
			else
			{
				j += 3;
			}
			// Either branch leaves j at 4, so ++j reads column 5.
			item.value[index] = float.Parse(buf[++j], System.Globalization.CultureInfo.InvariantCulture);
			++index;
		}
	}
	
	public static TableTraitDetail GetData(int id)
	{
		for(int i=0 ; i<datas.Count ; ++i)
		{
			if(datas[i].id == id)
			{
				return datas[i];
			}
		}
		
		return null;
	}
}
