/*
 * Holds per-character trait slot layouts as parallel lists: index i gives a slot's id, its type
 * and the character level that opens it. Read builds them from SkillLV. The query methods treat a
 * type above 0 as a unique trait id and a type of 0 or below as a common slot.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class TableTraitOpen 
{
	public int characterID;
	public List<int> slotID;
	public List<int> slotType;
	public List<int> openLv;
	
	public static List<TableTraitOpen> datas = new List<TableTraitOpen>();
	
	public TableTraitOpen()
	{
		slotID = new List<int>();	
		slotType = new List<int>();	
		openLv = new List<int>();	
	}
	
	/// <summary>
	/// Returns the index of the count-th common slot. For example, types [0,5,0] with count 2 give
	/// 2, because the unique slot at index 1 does not decrement count. A count of 0 or less returns
	/// the first common slot. If too few common slots exist, it returns the last index, or -1 when
	/// there are no slots.
	/// </summary>
	public virtual int GetCommonTraitSlot(int count)
	{
		//search slot
		for(int i=0 ; i<slotType.Count ; ++i)
		{
			if(slotType[i] <= 0 && --count <= 0) return i;
		}
		
		return slotType.Count-1;
	}
	
	public virtual int GetUniqueCountBetweenSlot(int slot1, int slot2)
	{
		int i, t;
		// Counts unique slots from slot1 up to, but not including, slot2.
		for(t=0, i=slot1 ; i<slot2 ; ++i)
		{
			if(slotType[i]>0) ++t;
		}
		return t;
	}

	/// <summary>
	/// Returns the number of leading slots that open at or below characterLv. For example, openLv
	/// [1,5,10] with level 6 gives 2.
	/// </summary>
	public virtual int GetOpenCount(int characterLv)
	{
		for(int i=0 ; i<openLv.Count ; ++i)
		{
			if(openLv[i] > characterLv) return i;
		}
		return openLv.Count;
	}

	/// <summary>
	/// Gives the unique trait id whose slot opens exactly at lv, or 0 when none does.
	/// </summary>
	public virtual int GetUniqueTrait(int lv)
	{
		for(int i = 0; i < openLv.Count; ++i)
		{
			if(openLv[i] == lv && slotType[i] > 0) 
				return slotType[i];
		}

		return 0;
	}


	public virtual int[] GetAllUniqueTrait()
	{
		List<int> retList = new List<int>();
		int i;
		for(i = 0; i < slotType.Count; ++i)
		{
			if(slotType[i] > 0) retList.Add(slotType[i]);
		}

		return retList.ToArray();
	}

	public virtual int[] GetUniqueTraitConformLv(int lv)
	{
		List<int> ret = new List<int>();

		for(int i = 0; i < slotType.Count; ++i)
		{
			// openLv is indexed alongside slotType, so both lists need the same length.
			if(slotType[i] > 0 && openLv[i] <= lv) 
				ret.Add(slotType[i]);
		}

		return ret.ToArray();

	}
	
	
	public static void Read()
	{
		// clear
		datas.Clear();
		
		//read file
		string[] lines = TxtReader.Read("GameText/common/", "SkillLV", MyGameSetting.Read_Type);
		int characterID = -1;
		TableTraitOpen item = null;

		for(int i=0 ; i<lines.Length ; ++i)
		{
			if(lines[i].Length <= 0) return;
			
			string[] buf = lines[i].Split(',');
			int j = 0;
			int id = int.Parse(buf[j++]);

			// Rows for one character must be consecutive, because a new entry starts whenever the
			// id changes. An id that reappears later adds a second entry, which GetData never
			// reaches because it returns the first match.
			if(characterID != id)
			{
				characterID = id;
				item = new TableTraitOpen();
				item.characterID = characterID;
				datas.Add(item);
			}
			item.slotID.Add(int.Parse(buf[j++]));
			item.slotType.Add(int.Parse(buf[j++]));
			item.openLv.Add(int.Parse(buf[j++]));
			
		}
	}
	
	public static TableTraitOpen GetData(int characterID)
	{
		for(int i=0 ; i<datas.Count ; ++i)
		{
			if(datas[i].characterID == characterID) return datas[i];
		}
		return null;
	}
}
