/*
 * Loads the pop list file for the chosen mission into a static list. Each line becomes an id plus
 * an array of integers from its second column, and GetData finds entries by id.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class ITEMPOPLIST
{
	public int id;
	public int[] id_itempopinfo;
	
	
	
	[System.NonSerialized]
	public static List<ITEMPOPLIST> list = new List<ITEMPOPLIST>();
	// 讀取道具生成資訊
	public static void Read()
	{
		// read the item pop list
		string file_name = "Pop" + MISSIONINFO.choose_mission.id_pop;
		// With choose_mission.id_pop 2, the file read is "Pop2".
		string[] word = TxtReader.Read("GameText/common/", file_name, MyGameSetting.Read_Type);
		// Clearing first means a new mission's list replaces the previous one instead of being
		// added to it.
		list.Clear();
		
		for(int i=0; i<word.Length ;i++)
		{
			// Reading stops at the first empty line.
			if(word[i].Length > 0)
			{
				char[] split_type = {','};
				string[] word_dim = word[i].Split(split_type);
				
				ITEMPOPLIST poplist = new ITEMPOPLIST();
				int dim_index = 0;
				poplist.id = int.Parse( word_dim[dim_index++] );
				
				char[] split_type_2 = {';'};
				string[] _id_pop = word_dim[dim_index++].Split(split_type_2);
				poplist.id_itempopinfo = new int[_id_pop.Length];
				// The row "4,1;2" gives id 4 and id_itempopinfo {1, 2}; columns after the second
				// are ignored.
				for(int j=0; j<_id_pop.Length; j++) poplist.id_itempopinfo[j] = int.Parse( _id_pop[j] );
				
				list.Add(poplist);
			}
			else break;
		}
	}
	
	public static ITEMPOPLIST GetData(int id)
	{
		for(int i=0; i<list.Count; i++)
			if(list[i].id == id)
				return list[i];
		// A missing id is logged and returns null.
		Debug.LogError("*ITEMPOPLIST GetData error : " + id + " doesn't exist");
		return null;
	}	
	
}
