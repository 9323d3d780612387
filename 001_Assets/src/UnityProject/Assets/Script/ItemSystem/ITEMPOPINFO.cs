/*
 * Parses the TotalPopData text table into a static list of ITEMPOPINFO records, one record per
 * comma-separated line, and finds records by id. Read appends without clearing the list, and
 * GetData returns the first record whose id matches.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;


[System.Serializable]
public class ITEMPOPINFO
{
	public int id;					// ? : Lv1 Pop's? ID
	public int[] id_pop;			// ? : key =0 出現什麼道具 (取道具编號堆裡的一個)
	public float time_blank;		// ? : 出現間隔時間
	public float time_disappear;	// ? : 時間到會消失
	public int proability;			// ? : 出現機率
	public int loc;					// ? : 生長?
	public int maxon;				// ? : 數目上限
	public int pop_wave;			// ? : 幾波才開始有
	
	
	
	[System.NonSerialized]
	public static List<ITEMPOPINFO> list = new List<ITEMPOPINFO>();
	
	
	public static void Read()
	{
		string[] word = TxtReader.Read("GameText/common/", "TotalPopData", MyGameSetting.Read_Type);
		
		for(int i=0; i<word.Length ;i++)
		{
			// Parsing stops at the first empty line; any lines after it are ignored.
			if(word[i].Length > 0)
			{
				char[] split_type = {','};
				string[] word_dim = word[i].Split(split_type);
				
				ITEMPOPINFO popinfo = new ITEMPOPINFO();
				int dim_index = 0;
				// Columns are read in fixed order: id, semicolon-separated pop ids, blank time,
				// disappear time, probability, loc, maxon, pop_wave. A missing column throws
				// IndexOutOfRangeException, and a non-number throws FormatException.
				popinfo.id = int.Parse( word_dim[dim_index++] );
				
				char[] split_type2 = {';'};
				// "3;5;7" gives id_pop {3, 5, 7}, and a single value gives a one-element array.
				string[] _pop = word_dim[dim_index++].Split(split_type2);
				popinfo.id_pop = new int[_pop.Length];
				for(int j=0; j<_pop.Length; j++) popinfo.id_pop[j] = int.Parse( _pop[j] );
				
				// InvariantCulture makes a value such as "0.5" parse with a dot decimal separator
				// whatever the device locale.
				popinfo.time_blank = float.Parse( word_dim[dim_index++], CultureInfo.InvariantCulture );
				popinfo.time_disappear = float.Parse( word_dim[dim_index++], CultureInfo.InvariantCulture );
				popinfo.proability = int.Parse( word_dim[dim_index++] );
				popinfo.loc = int.Parse( word_dim[dim_index++] );
				popinfo.maxon = int.Parse( word_dim[dim_index++] );
				popinfo.pop_wave = int.Parse( word_dim[dim_index++] );
				
				list.Add(popinfo);
			}
			else break;
		}
	}
	
	public static ITEMPOPINFO GetData(int id)
	{
		for(int i=0; i<list.Count; i++)
			if(list[i].id == id)
				return list[i];
		// An unknown id is logged and returns null, so callers must check the result.
		Debug.LogError("*ITEMPOPINFO GetData error : " + id + " doesn't exist");
		return null;
	}	
	
}
