/*
 * Builds and tracks the enemy roster of a stage in three classes, indexed 0, 1 and 2. Wave
 * definitions come from a local comma-separated text file (Read) or from a server JSON payload
 * (SetDataFromServer), and both append C_WAVEINFO entries to list_waveinfo and set the HP scale.
 * CreateAllWaveEnemyList then rolls a concrete ENEMYCREATEINFO list for each wave and class into
 * enemyCreateLists, and spreads StageLoot totals over those entries. At runtime, callers move
 * entries through the standby queue, track spawned EnemyAI objects and drain model names. All
 * state is static, so Release resets it between stages.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections.Generic;
using System.Globalization;
using LitJson;


public class EnemyList : MonoBehaviour
{
	/// <summary>
	/// Indices into the three per-class arrays; SetCreateInfoToStandBy and RemoveEnemyAI take the
	/// same 0 to 2 values as their type argument.
	/// </summary>
	public const int Solider = 0;
	public const int Sergeant = 1;
	public const int King = 2;

	/// <summary>
	/// Live EnemyAI objects per class; the arrays are allocated in CreateAllWaveEnemyList and
	/// handed to each create entry as its list_type.
	/// </summary>
	public static List<EnemyAI>[] onStageEnemyList = new List<EnemyAI>[3];
	/// <summary>
	/// Per class, maps a wave index to the entries rolled for that wave; a key exists only for
	/// waves whose count_total was nonzero, so Count counts waves, not enemies.
	/// </summary>
	public static Dictionary<int, List<ENEMYCREATEINFO>>[] enemyCreateLists = new Dictionary<int, List<ENEMYCREATEINFO>>[3];
	public static List<C_WAVEINFO> list_waveinfo = new List<C_WAVEINFO>();
	/// <summary>
	/// FIFO queue read from the front by PopStandBy; filled by SetCreateInfoToStandBy and by
	/// SetEnemyCreateInfo when wave is -1.
	/// </summary>
	public static List<ENEMYCREATEINFO> list_standby = new List<ENEMYCREATEINFO>();
	public static List<string> listModelName = new List<string>();//角色類別存取
	/// <summary>
	/// Multiplied into every entry's plus_hp in SetEnemyCreateInfo, so it must be set before
	/// entries are created.
	/// </summary>
	public static float stageEnemyHpScale = 1f;
	public static bool isKingStage = false;
	/// <summary>
	/// While true, SetEnemyCreateInfo returns null instead of creating entries.
	/// </summary>
	public static bool isEnd = false;

	/// <summary>
	/// Source of speed and HP for create calls that pass -1; left null by SetCurrentWave for an
	/// out-of-range wave.
	/// </summary>
	public static C_WAVEINFO currentWave;

	//讀取本地關卡敵方資料
	public static void Read(int stageID)
	{
		int solider = 0;
		// For example, stageID 12 reads the file named "Stage12a".
		string path = "Stage" + stageID + "a";
		string[] readData = TxtReader.Read("GameText/common/", path, (TxtReader.ReaderType)MyGameSetting.Read_Type);
		string[] sWaveSplit = null;
		// Each text line describes one wave: blank_wave and weather, then a ten-column block for
		// each class in the order solider, sergeant, king, for 32 columns in all.
		for(solider = 0; solider < readData.Length; solider++)
		{
			// An empty line ends reading; any lines after it are ignored.
			if(readData[solider].Length <= 0)
			{
				break;
			}
			C_WAVEINFO cWaveInfo = new C_WAVEINFO();
			sWaveSplit = readData[solider].Split(',');
			
			int sprit = 0;
			cWaveInfo.blank_wave = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.weather = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			cWaveInfo.solider.plus_speed = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.solider.plus_hp = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.solider.group_total = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			cWaveInfo.solider.group_choose = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			// The group column is consumed even when no groups are declared, so the columns after
			// it stay aligned.
			if(cWaveInfo.solider.group_total>0 && cWaveInfo.solider.group_choose>0) SetEnemyGroup(sWaveSplit[sprit++], cWaveInfo.solider.list_enemygroup);
			else sprit++;
			cWaveInfo.solider.send_first = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.solider.send_blank = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.solider.send_count = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			cWaveInfo.solider.count_limit = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			cWaveInfo.solider.count_total = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			cWaveInfo.sergeant.plus_speed = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.sergeant.plus_hp = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.sergeant.group_total = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			cWaveInfo.sergeant.group_choose = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			if(cWaveInfo.sergeant.group_total>0 && cWaveInfo.sergeant.group_choose>0) SetEnemyGroup(sWaveSplit[sprit++], cWaveInfo.sergeant.list_enemygroup);
			else sprit++;
			cWaveInfo.sergeant.send_first = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.sergeant.send_blank = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.sergeant.send_count = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			cWaveInfo.sergeant.count_limit = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			cWaveInfo.sergeant.count_total = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			cWaveInfo.king.plus_speed = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.king.plus_hp = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.king.group_total = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			cWaveInfo.king.group_choose = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			if(cWaveInfo.king.group_total>0 && cWaveInfo.king.group_choose>0) SetEnemyGroup(sWaveSplit[sprit++], cWaveInfo.king.list_enemygroup);
			else sprit++;
			cWaveInfo.king.send_first = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.king.send_blank = float.Parse(sWaveSplit[sprit++], CultureInfo.InvariantCulture);
			cWaveInfo.king.send_count = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			cWaveInfo.king.count_limit = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			cWaveInfo.king.count_total = UnityBuiltins.parseInt(sWaveSplit[sprit++]);
			
			// A wave that declares no groups in any class ends the file early and is not added.
			if(cWaveInfo.solider.group_total+cWaveInfo.sergeant.group_total+cWaveInfo.king.group_total == 0)
			{
				break;
			}
			list_waveinfo.Add(cWaveInfo);
		}

		// The stage table supplies a different HP scale in master mode.
		stageEnemyHpScale = (TableStageSetting.IsMaster() == false)? TableStageSetting.GetData(stageID).plusEnemyHpScale: TableStageSetting.GetData(stageID).plusEnemyHpScaleMaster;
	}

	//讀取網路關卡敵方資料
	public static void SetDataFromServer(JsonData json)
	{
		// Each key holds a parallel array indexed by wave, and the number of waves is taken from
		// the "frequently" array.
		for(int i=0; i<json["data"]["frequently"].Count; i++)
		{
			C_WAVEINFO cWaveInfo = new C_WAVEINFO();
			// Here blank_wave is parsed as an integer, while Read parses it as a float.
			cWaveInfo.blank_wave = UnityBuiltins.parseInt(json["data"]["frequently"][i].ToString());
			cWaveInfo.weather = UnityBuiltins.parseInt(json["data"]["weather"][i].ToString());
			cWaveInfo.solider.plus_speed = UnityBuiltins.parseFloat(json["data"]["mix_moving_speed"][i].ToString());
			cWaveInfo.solider.plus_hp = UnityBuiltins.parseFloat(json["data"]["mix_blood"][i].ToString());
			cWaveInfo.solider.group_total = UnityBuiltins.parseInt(json["data"]["mix_type"][i].ToString());
			cWaveInfo.solider.group_choose = UnityBuiltins.parseInt(json["data"]["mix_max"][i].ToString());
			// No column skipping is needed here, since every value is looked up by key.
			if(cWaveInfo.solider.group_total>0 && cWaveInfo.solider.group_choose>0) SetEnemyGroup(json["data"]["mix_one"][i].ToString(), cWaveInfo.solider.list_enemygroup);
			cWaveInfo.solider.send_first = UnityBuiltins.parseFloat(json["data"]["mix_first_send_frequently"][i].ToString());
			cWaveInfo.solider.send_blank = UnityBuiltins.parseFloat(json["data"]["mix_send_frequently"][i].ToString());
			cWaveInfo.solider.send_count = UnityBuiltins.parseInt(json["data"]["mix_first_send_amount"][i].ToString());
			cWaveInfo.solider.count_limit = UnityBuiltins.parseInt(json["data"]["mix_field_max"][i].ToString());
			cWaveInfo.solider.count_total = UnityBuiltins.parseInt(json["data"]["mix_turn_total"][i].ToString());
			cWaveInfo.sergeant.plus_speed = UnityBuiltins.parseFloat(json["data"]["very_moving_speed"][i].ToString());
			cWaveInfo.sergeant.plus_hp = UnityBuiltins.parseFloat(json["data"]["very_blood"][i].ToString());
			cWaveInfo.sergeant.group_total = UnityBuiltins.parseInt(json["data"]["very_type"][i].ToString());
			cWaveInfo.sergeant.group_choose = UnityBuiltins.parseInt(json["data"]["very_max"][i].ToString());
			if(cWaveInfo.sergeant.group_total>0 && cWaveInfo.sergeant.group_choose>0) SetEnemyGroup(json["data"]["very_one"][i].ToString(), cWaveInfo.sergeant.list_enemygroup);
			cWaveInfo.sergeant.send_first = UnityBuiltins.parseFloat(json["data"]["very_first_send_frequently"][i].ToString());
			cWaveInfo.sergeant.send_blank = UnityBuiltins.parseFloat(json["data"]["very_send_frequently"][i].ToString());
			cWaveInfo.sergeant.send_count = UnityBuiltins.parseInt(json["data"]["very_first_send_amount"][i].ToString());
			cWaveInfo.sergeant.count_limit = UnityBuiltins.parseInt(json["data"]["very_field_max"][i].ToString());
			cWaveInfo.sergeant.count_total = UnityBuiltins.parseInt(json["data"]["very_turn_total"][i].ToString());
			cWaveInfo.king.plus_speed = UnityBuiltins.parseFloat(json["data"]["king__moving_speed"][i].ToString());
			cWaveInfo.king.plus_hp = UnityBuiltins.parseFloat(json["data"]["king_blood"][i].ToString());
			cWaveInfo.king.group_total = UnityBuiltins.parseInt(json["data"]["king_type"][i].ToString());
			cWaveInfo.king.group_choose = UnityBuiltins.parseInt(json["data"]["king_max"][i].ToString());
			if(cWaveInfo.king.group_total>0 && cWaveInfo.king.group_choose>0) SetEnemyGroup(json["data"]["king"][i].ToString(), cWaveInfo.king.list_enemygroup);
			cWaveInfo.king.send_first = UnityBuiltins.parseFloat(json["data"]["king_first_send_frequently"][i].ToString());
			cWaveInfo.king.send_blank = UnityBuiltins.parseFloat(json["data"]["king_send_frequently"][i].ToString());
			cWaveInfo.king.send_count = UnityBuiltins.parseInt(json["data"]["king_first_send_amount"][i].ToString());
			cWaveInfo.king.count_limit = UnityBuiltins.parseInt(json["data"]["king_field_max"][i].ToString());
			cWaveInfo.king.count_total = UnityBuiltins.parseInt(json["data"]["king_turn_total"][i].ToString());

			list_waveinfo.Add(cWaveInfo);
		}

		// For server stages, the HP scale comes from the active mission's plusHp rather than from
		// the stage table.
		var mData = MissionData.GetData(CacheData.missionActive);
		stageEnemyHpScale = mData.plusHp; 
	}

	/// <summary>
	/// Parses one group string of ';'-separated "id#lv#probability" entries; for example,
	/// "101#3#60;102#5#40" gives one group with two candidates. Each call appends exactly one group
	/// to the list.
	/// </summary>
	public static void SetEnemyGroup(string strGroup, List<C_GROUPINFO> list)
	{
		C_GROUPINFO cGroupInfo = new C_GROUPINFO();

		string[] sSplitGroup = strGroup.Split(';');
		for(int i = 0; i < sSplitGroup.Length; i++)
		{
			C_SINGLEINFO cSingleInfo = new C_SINGLEINFO();
			string[] sSplitSingle = sSplitGroup[i].Split('#');
			cSingleInfo.id = UnityBuiltins.parseInt(sSplitSingle[0]);
			cSingleInfo.lv = UnityBuiltins.parseInt(sSplitSingle[1]);
			cSingleInfo.proability = UnityBuiltins.parseInt(sSplitSingle[2]);
			cGroupInfo.list_single.Add(cSingleInfo);
		}
		list.Add(cGroupInfo);
	}
	
	public static void CreateAllWaveEnemyList() {
		// The containers are recreated on every call, so entries rolled earlier are discarded.
		for(int i=0; i<3; i++)
		{
			onStageEnemyList[i] = new List<EnemyAI>();
			enemyCreateLists[i] = new Dictionary<int, List<ENEMYCREATEINFO>>();
		}

		for(int wave = 0; wave < list_waveinfo.Count; wave++)
		{
			C_WAVEINFO waveInfo = list_waveinfo[wave];
			// 個別波次創建清單
			CreateOneWaveEnemy(wave, waveInfo.solider, onStageEnemyList[Solider], enemyCreateLists[Solider]);
			CreateOneWaveEnemy(wave, waveInfo.sergeant, onStageEnemyList[Sergeant], enemyCreateLists[Sergeant]);
			CreateOneWaveEnemy(wave, waveInfo.king, onStageEnemyList[King], enemyCreateLists[King]);
		}
		// 分配掉落
		StageLoot.AllocateFromTotal(enemyCreateLists[0].Count>0, enemyCreateLists[1].Count>0, enemyCreateLists[2].Count>0);
		// The flags tell StageLoot which classes have waves. Soldier loot uses the wider 20–25%
		// share of enemies only when no sergeant or king waves exist. King loot gets a
		// createAmount from 5 to 10, because the integer Random.Range excludes its maximum.
		if(enemyCreateLists[0].Count > 0)
		{
			foreach(KeyValuePair<int, int> sl in StageLoot.solider) 
				AllocateLoot(enemyCreateLists[2].Count==0 && enemyCreateLists[1].Count==0, 0, sl.Key, sl.Value, 1);
		}
		if(enemyCreateLists[1].Count > 0) 
			foreach(KeyValuePair<int, int> sg in StageLoot.sergeant) AllocateLoot(false, 1, sg.Key, sg.Value, 1);
		// The flag is cleared first, so it reflects only the current roll.
		isKingStage = false;
		if(enemyCreateLists[2].Count > 0)
		{
			foreach(KeyValuePair<int, int> kg in StageLoot.king) AllocateLoot(false, 2, kg.Key, kg.Value, Random.Range(5, 11));
			isKingStage = true;
		}
		// StageLoot totals are released only after all three classes have been allocated.
		StageLoot.Release();
	}
	
	//每波次創建清單
	public static void CreateOneWaveEnemy(int wave, C_ENEMYSENDINFO sendinfo, List<EnemyAI> dependList, Dictionary<int, List<ENEMYCREATEINFO>> dic)
	{
		List<ENEMYCREATEINFO> createList = new List<ENEMYCREATEINFO>();
		// A zero count_total adds no key for this wave to dic.
		if(sendinfo.count_total == 0) return;
		C_GROUPCHOOSE choose = new C_GROUPCHOOSE();
		//選擇組數
		choose.Choose(sendinfo.group_choose, sendinfo.group_total);
		int count = 0;
		//創建清單
		for(int i=0; i<sendinfo.count_total; i++)
		{
			int chooseGroup = choose.list_now[0];
			// With several candidate groups, a group is picked at random separately for each enemy
			// slot.
			if(choose.list_now.Count>1) chooseGroup = choose.list_now[Random.Range(0, choose.list_now.Count)];
			C_SINGLEINFO single = sendinfo.list_enemygroup[chooseGroup].list_single[0];
			// The roll runs from 0 to 99 and is compared against each entry's probability, read as
			// a percentage.
			int prob_exe = Random.Range(0, 100);
			int proRange = 0;
			if(sendinfo.list_enemygroup[chooseGroup].list_single.Count>1)
			{
				// Probabilities accumulate. With 60 and 40 and a roll of 75, the first entry gives
				// a range of 60 and is passed over, and the second gives 100 and is picked. If the
				// sum is under 100 and the roll exceeds it, single ends null and the slot is
				// skipped.
				for(int j=0; j<sendinfo.list_enemygroup[chooseGroup].list_single.Count; j++)
				{
					single = sendinfo.list_enemygroup[chooseGroup].list_single[j];
					//機率為0代表無（不得已，沿用原先的0~100去執行骰子）
					if(single.proability <= 0)
					{
						sendinfo.list_enemygroup[chooseGroup].list_single.RemoveAt(j);
						break;
					}
					proRange += single.proability;
					if(prob_exe < proRange) break;
					single = null;
				}
			}
			else
			{
				// For a one-entry group, the probability is a direct percent chance: 30 spawns the
				// enemy on rolls 0 to 29 and skips it otherwise.
				if(single.proability <= 0) sendinfo.list_enemygroup[chooseGroup].list_single.RemoveAt(0);
				else if(prob_exe >= single.proability) single = null;
			}
			// Skipped slots do not raise count, so fewer entries than count_total can be produced.
			if(single == null) continue;
			
			count++;

			ENEMYCREATEINFO info = SetEnemyCreateInfo(wave, single.id, single.lv, sendinfo.plus_speed, sendinfo.plus_hp, new Vector3(-99, 0, 0), new Vector3(-99, 0, 0), dependList);
			createList.Add(info);

			//因創建時亂數抓組 為了確保區域不會少了抓到（例如城牆區域敵軍沒抓到難打贏）
			var _role = ROLEINFO.GetData(single.id);
			// Model ids are kept without duplicates.
			if(!listModelName.Contains(_role.id_model)) listModelName.Add(_role.id_model);

			//如果該組抓完了，那就直接結束此次抓取(外交出的分數組/標數超過小兵或曹操團)bug:59570
			if(sendinfo.list_enemygroup[chooseGroup].list_single.Count == 0)
			{
				break;	
			}
		}
		// The shared wave info is overwritten with the number actually rolled, and the group
		// removals above also persist in list_enemygroup.
		sendinfo.count_total = count;
		// Each wave index is added once per call, since the dictionaries were just recreated.
		dic.Add(wave, createList);
	}

	//取得血量總和（依波次清單）
	private static int GetEnemyHpFromListWave(Dictionary<int, List<ENEMYCREATEINFO>> dic, float weakScale)
	{
		// Sums the per-area HP of every entry across all waves of one class.
		int hp = 0;
		foreach(KeyValuePair<int, List<ENEMYCREATEINFO>> wave in dic)
		{
			for(int i=0; i<wave.Value.Count; i++)
			{
				ROLEINFO cRoleInfo = new ROLEINFO();
				cRoleInfo.Assign(ROLEINFO.GetData(wave.Value[i].id));
				for(int j=0; j<cRoleInfo.list_areainfo.Count; j++)
				{
					// For example, an area HP of 200 with plus_hp 1.5 gives 300, and a weakScale
					// of 0.5 then gives 150; a weakScale of zero or below applies no second
					// scaling.
					cRoleInfo.list_areainfo[j].hp = UnityBuiltins.parseInt(cRoleInfo.list_areainfo[j].hp * wave.Value[i].plus_hp);
					if(weakScale > 0) cRoleInfo.list_areainfo[j].hp = UnityBuiltins.parseInt(cRoleInfo.list_areainfo[j].hp * weakScale);
					hp += cRoleInfo.list_areainfo[j].hp;
				}
			}
		}
		return hp;
	}

	public static int GetAllSoliderHp(float weakScale) {
		return GetEnemyHpFromListWave(enemyCreateLists[0], weakScale);
	}

	public static int GetAllSergeantHp(float weakScale) {
		return GetEnemyHpFromListWave(enemyCreateLists[1], weakScale);
	}

	public static int GetAllKingHp(float weakScale) {
		return GetEnemyHpFromListWave(enemyCreateLists[2], weakScale);
	}

	/// <summary>
	/// Returns distinct random indices in [0, total), with a count between total*minScale and
	/// total*maxScale. With total 20 and scales 0.07 and 0.15, minV is 1, maxV is 3 and 1 to 3
	/// indices are drawn.
	/// </summary>
	public static int[] FetchCreateIndex(int total, float minScale, float maxScale)
	{
		int amount = 0;
		int minV = 0;
		int maxV = 0;
		minV = (int)(total * minScale);
		maxV = (int)(total * maxScale);
		amount = Random.Range(minV, maxV + 1);
		// When zero is drawn, a one-element array holding 0 is returned, so the first enemy
		// receives the whole amount.
		if(amount == 0) return new int[1];
		
		List<int> pool = new List<int>();
		int[] ret = new int[amount];
		for(int i=0; i<total; i++) pool.Add(i);
		for(int i=0; i<ret.Length; i++)
		{
			ret[i] = pool[Random.Range(0, pool.Count)];
			// Removing the picked value from the pool keeps the indices distinct, since each value
			// appears in the pool once.
			pool.Remove(ret[i]);
		}
		return ret;
	}

	/// <summary>
	/// Ids below 10000 are split across a sampled subset of the class's enemies; other ids are
	/// handed out one unit at a time to random enemies.
	/// </summary>
	public static void AllocateLoot(bool only_solider, int enemyClass, int id, int amount, int createAmount)
	{
		int[] allocList = null;
		int item = 0;
		int extra = 0;
		C_LOOTINFO1 info = null;

		List<ENEMYCREATEINFO> enemys = new List<ENEMYCREATEINFO>();
		// Flattens all waves of the class into one list, so indices from FetchCreateIndex span
		// every wave.
		foreach(KeyValuePair<int, List<ENEMYCREATEINFO>> kv in enemyCreateLists[enemyClass]) enemys.AddRange(kv.Value);
		if(enemys.Count == 0) return;
		if(id < 10000)
		{
			switch(enemyClass)
			{
				case 0: allocList = FetchCreateIndex(enemys.Count, only_solider? 0.2f: 0.07f, only_solider? 0.25f: 0.15f); break;
				case 1: allocList = FetchCreateIndex(enemys.Count, 0.75f, 1); break;
				case 2: allocList = FetchCreateIndex(enemys.Count, 1, 1); break;
			}
			// For example, 7 units over 3 picks gives item 2 and extra 1, so the picks receive 3,
			// 2 and 2.
			item = amount / allocList.Length;
			extra = amount % allocList.Length;
			for(int i=0; i<allocList.Length; i++)
			{
				// When amount is smaller than the number of picks (2 units over 3 picks), only the
				// first two picks get 1 each and the loop stops.
				if(item == 0 && extra == 0) break;
				info = enemys[allocList[i]].lootInfo;
				if(info == null)
				{
					info = new C_LOOTINFO1();
					enemys[allocList[i]].lootInfo = info;
				}
				int calc = item;
				if(extra > 0)
				{
					calc += 1;
					extra--;
				}
				// Each loot value is stored as {count, createAmount}.
				info.loot.Add(id, new int[] { calc, createAmount });
			}
		}
		else
		{
			// The same enemy can be chosen repeatedly; repeats raise its count, while createAmount
			// stays at 1.
			for(int i=0; i<amount; i++)
			{
				int index = Random.Range(0, enemys.Count);
				info = enemys[index].lootInfo;
				if(info == null)
				{
					info = new C_LOOTINFO1();
					enemys[index].lootInfo = info;
				}
				if(info.loot.ContainsKey(id))
				{
					int[] lst = info.loot[id];
					lst[0]++;
				}
				else info.loot.Add(id, new int[] { 1, 1 });
			}
		}
	}

	/// <summary>
	/// Moves one rolled entry to the back of the standby queue; removing it shifts later entries of
	/// that wave down by one index.
	/// </summary>
	public static void SetCreateInfoToStandBy(int type, int wave, int index)
	{
		if(enemyCreateLists[type].ContainsKey(wave))
		{
			list_standby.Add(enemyCreateLists[type][wave][index]);
			enemyCreateLists[type][wave].RemoveAt(index);
		}
		else Debug.Log("*EnemyList SetCreateInfoToStandBy warning - wave [" + wave + "] is exceed");
	}

	public static ENEMYCREATEINFO SetEnemyCreateInfo(int wave, int id, int lv, float plus_speed, float plus_hp, Vector3 pos, Vector3 dir, List<EnemyAI> list_type)
	{
		if(isEnd) return null;
		ENEMYCREATEINFO info = new ENEMYCREATEINFO();
		info.wave = wave;
		info.id = id;
		info.lv = lv;
		info.pos = pos;
		// A null list_type marks an entry created outside the wave lists. Ids whose id / 100000 is
		// 60 are tied to the sergeant list; for example, 6012345 / 100000 is 60.
		if(list_type == null)
		{
			info.isOnWaveList = false;
			int mainRole = id / 100000;
			switch(mainRole)
			{
				case 60: list_type = onStageEnemyList[Sergeant]; break;
				default: break;
			}
		}
		info.list_type = list_type;
		info.dir = dir;
		// A value of -1 means the value is taken from currentWave, with the class chosen from id /
		// 100000: 68 or 69 for solider, 60 for sergeant, 61 for king. Other prefixes keep -1, and
		// SetCurrentWave must have run first.
		if(plus_speed == -1 || plus_hp == -1)
		{
			int mainRole = id / 100000;
			switch(mainRole)
			{
				case 68:
				case 69:
					plus_speed = (plus_speed!=-1)? plus_speed: currentWave.solider.plus_speed;
					plus_hp = (plus_hp!=-1)? plus_hp: currentWave.solider.plus_hp;
				break;
				case 60:
					plus_speed = (plus_speed!=-1)? plus_speed: currentWave.sergeant.plus_speed;
					plus_hp = (plus_hp!=-1)? plus_hp: currentWave.sergeant.plus_hp;
				break;
				case 61:
					plus_speed = (plus_speed!=-1)? plus_speed: currentWave.king.plus_speed;
					plus_hp = (plus_hp!=-1)? plus_hp: currentWave.king.plus_hp;
				break;
			}
		}
		info.plus_speed = plus_speed;
		// The stage scale is applied after the fallback, so plus_hp 1.2 with a scale of 1.5 stores
		// 1.8.
		info.plus_hp = plus_hp * stageEnemyHpScale;
		// Entries with wave -1 go straight into the standby queue.
		if(wave == -1) list_standby.Add(info);
		return info;
	}

	/// <summary>
	/// Removes only the first reference match, and returns the class's remaining count whether or
	/// not a match was found.
	/// </summary>
	public static int RemoveEnemyAI(int type, EnemyAI ai)
	{
		for(int i=0; i<onStageEnemyList[type].Count; i++)
			if(ai == onStageEnemyList[type][i])
			{
				onStageEnemyList[type].RemoveAt(i);
				break;
			}
		return onStageEnemyList[type].Count;
	}

	public static bool HasStandBy()
	{
		return list_standby.Count>0;
	}

	/// <summary>
	/// Returns null when the queue is empty; otherwise it takes the oldest entry.
	/// </summary>
	public static ENEMYCREATEINFO PopStandBy()
	{
		if(!HasStandBy()) return null;
		ENEMYCREATEINFO info = list_standby[0];
		list_standby.RemoveAt(0);
		return info;
	}
	
	public static int GetModelNameCount()
	{
		return listModelName.Count;
	}
	
	/// <summary>
	/// Removes and returns names in insertion order, returning an empty string once none remain.
	/// </summary>
	public static string PopModelName()
	{
		string name = "";
		if(listModelName.Count > 0) 
		{
			name = listModelName[0];
			listModelName.RemoveAt(0);
		}
		return name;
	}

	public static int TotalWave()
	{
		return list_waveinfo.Count;
	}

	public static void SetCurrentWave(int wave)
	{
		// Cleared first, so an out-of-range wave leaves no stale wave behind.
		currentWave = null;
		if(wave < 0 || wave >= list_waveinfo.Count) return;
		currentWave = list_waveinfo[wave];
	}

	public static C_WAVEINFO GetWaveInfo(int wave)
	{
		if(wave < 0 || wave >= list_waveinfo.Count) return null;
		return list_waveinfo[wave];
	}

	/// <summary>
	/// Empties the containers but keeps the arrays, and restores the scale to 1 and both flags to
	/// false for the next stage.
	/// </summary>
	public static void Release()
	{
		foreach(var kv in onStageEnemyList) kv.Clear();
		foreach(var kv in enemyCreateLists) kv.Clear();
		list_waveinfo.Clear();
		list_standby.Clear();
		listModelName.Clear();
		stageEnemyHpScale = 1;
		isKingStage = false;
		isEnd = false;
		currentWave = null;
	}
}
