/*
 * Holds daily reward rows and returns the row for a day number that starts at 1, up to 30 days.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TableDailyReward 
{
	public int id;//reward id
	public int type;
	
	public static List<TableDailyReward> list = new List<TableDailyReward>();
	
	public static TableDailyReward GetData(int day)
	{
		//get by day begin at 0;
		day -= 1;
		// Day 1 maps to list[0]. Day 0, days past 30 and days past the end of the list log a
		// warning and return null.
		if(day >= 0 && day < 30 && day < list.Count)
    		return list[day];
		
		Debug.LogWarning("*TableDailyReward Warning - GetData fail");
		return null;
	}
}
