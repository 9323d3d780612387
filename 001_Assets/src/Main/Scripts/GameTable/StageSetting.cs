/*
 * Loads stage rows from the StageData table into the shared static list and answers lookups by id,
 * each scanning list in order and taking the first match. Read must run before the lookups.
 * currentType is compared against the Stage, Master and Mission constants.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

[System.Serializable]
public class TableStageSetting 
{
	public int id;
	public int map;
	public string music;
	public int time;
	public int fastTime;
	/// <summary>
	/// Read fills these three thresholds in reverse column order, so index 0 comes from the last of
	/// the three columns.
	/// </summary>
	public int[] needScores = new int[3];
	public int strength;
	public float plusEnemyHpScale;
	public float plusEnemyHpScaleMaster;
	public int masterExp;
	public int maxStg;
	public int maxFriend;
	public int plusRoleExp;
	
	public const int Stage = 0;
	public const int Master = 1;
	public const int Mission = 2;
	public static int currentType;
	public static List<TableStageSetting> list = new List<TableStageSetting>();
	
	public virtual void Assign(TableStageSetting src)
	{
		id = src.id;
		map = src.map;
		music = src.music;
		time = src.time;
		fastTime = src.fastTime;
		// The array is cloned so that the copy and the source do not share score thresholds.
		needScores = ((int[])src.needScores.Clone());
		strength = src.strength;
		plusEnemyHpScale = src.plusEnemyHpScale;
		plusEnemyHpScaleMaster = src.plusEnemyHpScaleMaster;
		masterExp = src.masterExp;
		maxStg = src.maxStg;
		maxFriend = src.maxFriend;
		plusRoleExp = src.plusRoleExp;
	}

	public static void Read()
	{
		// clear
		list.Clear();
		
		//read file
		string[] lines = TxtReader.Read("GameText/common/", "StageData", MyGameSetting.Read_Type);
		
		//start read
		for(int i=0 ; i<lines.Length ; ++i)
		{
			// An empty line ends reading altogether, so any rows after it are ignored.
			if(lines[i].Length <= 0) return;
			
			string[] buf = lines[i].Split(',');
			TableStageSetting data = new TableStageSetting();
			int j = 0;
			// Pre-increment reads the id from column 1, skipping column 0; the jump then skips
			// columns 2 and 3, so map comes from column 4.
			data.id = int.Parse(buf[++j]);
			j+=3;
			data.map = int.Parse(buf[j++]);
			data.music = buf[j++];
			data.time = int.Parse(buf[j++]);
			data.fastTime = int.Parse(buf[j++]);
			data.needScores[2] = int.Parse(buf[j++]);
			data.needScores[1] = int.Parse(buf[j++]);
			data.needScores[0] = int.Parse(buf[j++]);
			data.strength = int.Parse(buf[j++]);
			data.plusEnemyHpScale = float.Parse(buf[j++], CultureInfo.InvariantCulture);
			// j is not advanced here and stays at 13, so adding 13 lands on column 26, skipping
			// columns 14 through 25.
			data.plusEnemyHpScaleMaster = float.Parse(buf[j], CultureInfo.InvariantCulture);
			j+=13;
			data.masterExp = int.Parse(buf[j++]);
			data.maxStg = int.Parse(buf[j++]);
			data.maxFriend = int.Parse(buf[j++]);
			data.plusRoleExp = int.Parse(buf[j++]);
			
			list.Add(data);
		}
	}

	public static TableStageSetting GetData(int id)
	{
		for(int i=0; i<list.Count; ++i)
		{
			if(list[i].id == id)
			{
				return list[i];
			}
		}

		Debug.LogError("*TableStageSetting GetData error : " + id + " doesn't exist");
		return null;
	}
	
	public static bool HaveStage(int id)
	{
		for(int i=0; i<list.Count; ++i)
		{
			if(list[i].id == id)
			{
				return true;
			}
		}
		
		return false;
	}

	public static int GetIndex(int id)
	{
		for(int i=0; i<list.Count; ++i)
		{
			if(list[i].id == id)
			{
				return i;
			}
		}

		Debug.LogError("*TableStageSetting GetData error : " + id + " doesn't exist");
		return -1;
	}
	
	//--------------------------------------------------
	public static bool IsMission()
	{
		return currentType == Mission;
	}
	
	public static bool IsStage()
	{
		return currentType == Stage;
	}
	
	public static bool IsMaster()
	{
		return currentType == Master;
	}
	
	//--------------------------------------------------
	public static float GetMasterProgress(int id)
	{
		int index = GetIndex(id);
		// Progress only applies when the player's level equals this stage's position in list;
		// otherwise -1 is returned.
		if(MemberProfile.lv != index)
			return -1f;
		else
		{
			if(MemberProfile.exp==0)
				return 0f;
			else
				return (((float)MemberProfile.exp) / ((float)list[index].masterExp));
		}
	}
}
