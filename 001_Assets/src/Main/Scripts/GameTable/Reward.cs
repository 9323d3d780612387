/*
 * Reward rows looked up by id with a linear scan. GetData returns the first row with a matching
 * id, or null without any log when none matches.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TableReward 
{
	public int id;
	public int idItem;
	public string atlasName;
	public string spriteName;
	public int count;
	public int type;

	public static List<TableReward> list = new List<TableReward>();

	public static TableReward GetData(int id)
	{
		for(int i = 0; i < list.Count; ++i)
		{
			if(list[i].id == id) return list[i];
		}

		return null;
	}
}
