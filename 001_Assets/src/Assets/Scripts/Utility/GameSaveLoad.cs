/*
 * Persists player progress, settings and cached server data in numbered slots through SaveLoad,
 * with a static Save and Load method for each value. Many progress values are written twice, once
 * as plain text or an int and once passed through SaveLoad.EnCode. The loader accepts an entry
 * only when the decoded copy equals the plain one, so an edited slot is skipped or zeroed. Init is
 * the entry point: SetFirstOpenTime decides whether this is a first launch, which writes defaults
 * from DEFAULTDATA, or a later one. A later launch loads each slot into the shared static state in
 * SAVEDATA, MemberProfile, SoundManager and GAMETIMEINFO, then runs OfficialCompensate. Lists are
 * flattened into delimiter-separated strings with a trailing separator, and the loaders treat the
 * resulting empty last piece as the end of the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

[System.Serializable]
public class GameSaveLoad : MonoBehaviour {
	/// <summary>
	/// Set by Init: true after a first launch wrote default data, false after existing data was
	/// loaded.
	/// </summary>
	[System.NonSerialized]
	public static bool bFirst;
	/// <summary>
	/// Set to true by OfficialCompensate when it grants its package; nothing in this class clears
	/// it.
	/// </summary>
	[System.NonSerialized]
	public static bool bCompensate;
	
	/// <summary>
	/// Key passed to ServerVerifyTool's 3DES calls for the material and tutorial slots; changing it
	/// stops LoadMaterial and LoadTutorial from decoding values saved under the old key.
	/// </summary>
	private const string keyConfigure = "<3DES_KEY_24_CHARS_HERE>";
	
	/// <summary>
	/// Initialises SaveLoad and SAVEDATA before touching any slot. SetFirstOpenTime both detects
	/// and records the first launch, so once slot 14 is written, later calls take the load branch.
	/// </summary>
	public static void Init()
	{
		SaveLoad.Init();	
		SAVEDATA.Init();
		
		if(SetFirstOpenTime())
		{
			//first open
			
			//call default data
			SAVEDATA.data.select_role = DEFAULTDATA.info.role;
			SAVEDATA.data.UnLockRole(DEFAULTDATA.info.role, -1);
			// Lite builds also start with role 6030001; LoadOwnRole adds it again if a later load
			// finds it missing.
			if(Global.bLite)
				SAVEDATA.data.UnLockRole(6030001, -1);
			SaveOwnRole();
			
			// Gold is given through Show_me_gold and persisted at once, so the first LoadGold
			// finds matching plain and encoded copies.
			SAVEDATA.data.Show_me_gold(DEFAULTDATA.info.gold);
			SaveGold();
			SAVEDATA.showMeKill(DEFAULTDATA.info.kill);
			SaveKill();
			
			// Default owned items are added one by one through BuyItem, then written in a single
			// SaveOwnItem call.
			OWNITEM[] list_own_item = DEFAULTDATA.info.own_item;
			for(int i = 0;i < list_own_item.Length;i++)
				SAVEDATA.data.BuyItem(list_own_item[i].id,list_own_item[i].count, 0);
			SaveOwnItem();
			
			// Equipment defaults are positional: entry i becomes category (EM_ITEMCATEGORY)i, so
			// DEFAULTDATA.info.equip_item must be ordered like the enum.
			OWNITEM[] list_equip_item = DEFAULTDATA.info.equip_item;
			for(int i = 0;i < list_equip_item.Length;i++)
				SAVEDATA.data.EquipItem((EM_ITEMCATEGORY)i, list_equip_item[i].id, 0);
			SaveEquipItem();
	
			// Two weapon categories with two default weapons each: own_wpn[i][0] goes to carry
			// slot 0 and own_wpn[i][1] to carry slot 1 of category i. This matches the 2×2 layout
			// SaveCarryWeapon writes.
			for(int i = 0;i < 2;i++)
			{
				SAVEDATA.data.BuyWeapon(DEFAULTDATA.info.own_wpn[i][0], 0);
				SAVEDATA.data.BuyWeapon(DEFAULTDATA.info.own_wpn[i][1], 0);
				SAVEDATA.data.CarryWeapon((EM_WEAPONCATEGORY)i, DEFAULTDATA.info.own_wpn[i][0],0);
				SAVEDATA.data.CarryWeapon((EM_WEAPONCATEGORY)i, DEFAULTDATA.info.own_wpn[i][1],1);
			}
			SaveOwnWeapon();
			SaveCarryWeapon();
			
			// The current volumes and build version are written. The saved version is what
			// LoadScore and OfficialCompensate later compare with the running build.
			SaveVol_Music();
			SaveVol_Sound();
			SaveVersion();
			
			// Writes the score tables as SAVEDATA currently holds them, so slots 28 to 31 exist
			// for the next LoadScore.
			SaveScore();	//set default score
			
			//set unlock stage first map
			SAVEDATA.UnLockStage(new int[1], new int[1], 101001);
			SaveStage();
			
			bFirst = true;
		}
		else
		{
			// LoadVersion comes first because LoadScore and OfficialCompensate compare
			// SAVEDATA.data.version with MyGameSetting.ver.
			LoadVersion();
			LoadOwnRole();
			LoadGold();
			LoadKill();
			LoadOwnItem();
			LoadEquipItem();
			LoadOwnWeapon();
			LoadCarryWeapon();
			LoadVol_Music();
			LoadVol_Sound();
			LoadAuto();
			LoadMissionCount();
			LoadMission();
			LoadScore();
			LoadTotalGameTime();
			LoadDailyGameTime();
			LoadPreOpenTime();
			LoadPreCloseTime();
			LoadRate();
			// Must precede OfficialCompensate, which picks the package size from firstbuy.
			LoadFirstBuy();
			LoadStage();
			LoadUp();
			// Runs after LoadOwnItem because it may add owned-item entries and call SaveOwnItem.
			LoadSeedLv();
			LoadMapStar();
			
			bFirst = false;
			
			// Runs after every slot is loaded, so granted items and gold are added on top of the
			// loaded values and then saved over them.
			OfficialCompensate();
		}
	}
	
	/// <summary>
	/// Grants a one-off package when the saved version and the running build equal the two literal
	/// versions compared here, and the install is older than a fixed cutoff time.
	/// </summary>
	public static void OfficialCompensate()
	{
		if(SAVEDATA.data.version == "2.1" && MyGameSetting.ver == "2.11")
		{
			// TimeSpan.Days truncates toward zero, so a first open less than a full day before the
			// cutoff still gives 0 and returns. For example, 30 hours before the cutoff gives -1
			// and the package is granted.
			System.DateTime time = System.DateTime.ParseExact("2013/04/09 22:00", "yyyy/MM/dd HH:mm", null);
			if((GAMETIMEINFO.info.FirstOpen - time).Days >= 0)
				return;
			
			bCompensate = true;
			
			int i = 0;
			SHOPITEMINFO item = null;
			// With firstbuy 0, item 1007 gets 30, every other shop item 10, and gold 15000.
			// Otherwise the amounts are 40, 20 and 40000.
			if(SAVEDATA.data.firstbuy == 0)
			{
				for(i = 0 ;i < SHOPITEMINFO.list_item.Count; ++i)
				{
					item = SHOPITEMINFO.list_item[i];
					if(item.id == 1007)
						SAVEDATA.data.BuyItem(item.id,30,0);
					else
						SAVEDATA.data.BuyItem(item.id,10,0);
				}
				SAVEDATA.data.Show_me_gold(15000);
			}
			else
			{
				for(i = 0 ;i < SHOPITEMINFO.list_item.Count; ++i)
				{
					item = SHOPITEMINFO.list_item[i];
					if(item.id == 1007)
						SAVEDATA.data.BuyItem(item.id,40,0);
					else
						SAVEDATA.data.BuyItem(item.id,20,0);
				}
				SAVEDATA.data.Show_me_gold(40000);
			}
			SaveOwnItem();
			SaveGold();
		}
	}
	
	/// <summary>
	/// Stores gold as a plain int in slot 2 and as an EnCode string in slot 22; LoadGold needs both
	/// to agree.
	/// </summary>
	public static void SaveGold()
	{
		SaveLoad.SaveDataINT(-1, 2, MemberProfile.gold);
		SaveLoad.SaveDataSTRING(-1, 22, SaveLoad.EnCode(MemberProfile.gold));
	}
	
	public static void LoadGold()
	{
		// -1 is the missing-slot default, so with no saved gold the current MemberProfile.gold is
		// left as it is.
		int gold1 = SaveLoad.LoadDataINT(-1, 2, -1);
		if(gold1 == -1)
			return;
		
		int gold2 = 0;
		// A missing check string leaves gold2 at 0, so any positive plain value then fails the
		// comparison below.
		string str = SaveLoad.LoadDataSTRING(-1, 22, string.Empty);
		if(str.Length > 0)
			gold2 = SaveLoad.DeCode(str);
		else if(gold1 > 0)
			gold2 = 0;
		
		// For example, plain 500 with a check that decodes to 500 loads 500. Plain 9999 with the
		// same check resets gold to 0 and logs both values.
		if(gold1 != gold2)
		{
			MemberProfile.gold = 0;
			
			Debug.LogWarning("*Load Gold Warning - no match");
			Debug.LogWarning("*Public - " + gold1);
			Debug.LogWarning("*Private - " + gold2);
		}
		else
			MemberProfile.gold = Mathf.Max(0, gold1);
	}
	
	/// <summary>
	/// Same two-copy scheme as gold, using slots 1 and 24; a mismatch sets gem to 0 without
	/// logging.
	/// </summary>
	public static void SaveGem()
	{
		SaveLoad.SaveDataINT(-1, 1, MemberProfile.gem);
		SaveLoad.SaveDataSTRING(-1, 24, SaveLoad.EnCode(MemberProfile.gem));
	}
	
	public static void LoadGem()
	{
		int gem1 = SaveLoad.LoadDataINT(-1, 1, -1);
		if(gem1 == -1)
			return;
		
		int gem2 = 0;
		string str = SaveLoad.LoadDataSTRING(-1, 24, string.Empty);
		if(str.Length > 0)
			gem2 = SaveLoad.DeCode(str);
		else if(gem1 > 0)
			gem2 = 0;
		
		if(gem1 != gem2)
			MemberProfile.gem = 0;
		else
			MemberProfile.gem = Mathf.Max(0, gem1);
	}
	
	
	public static void SaveKill()
	{
	}
	
	public static void LoadKill()
	{
	}
	
	public static void SaveVol_Music()
	{
		// Music volume lives in slot 10 and sound volume in slot 9. Each loader passes the current
		// volume as the default, so a missing slot keeps it.
		SaveLoad.SaveDataFLOAT(-1, 10, SoundManager.vol_music);
	}
	
	public static void LoadVol_Music()
	{
		SoundManager.vol_music = SaveLoad.LoadDataFLOAT(-1, 10, SoundManager.vol_music);
	}
	
	public static void SaveVol_Sound()
	{
		SaveLoad.SaveDataFLOAT(-1, 9, SoundManager.vol_sound);
	}
	
	public static void LoadVol_Sound()
	{
		SoundManager.vol_sound = SaveLoad.LoadDataFLOAT(-1, 9, SoundManager.vol_sound);
	}
	
	/// <summary>
	/// Writes the first four equipment entries as 'id,count,max_carry#' records, encoded in slot 4
	/// and plain in slot 20. The strings start as null, which C# string concatenation treats as
	/// empty.
	/// </summary>
	public static void SaveEquipItem()
	{
		string str1 = null, 
			   str2 = null;
		
		for(int i = 0;i < 4;i++)
		{
			str1 = str1 + SaveLoad.EnCode(SAVEDATA.data.equip_item[i].id) + ",";
			str1 = str1 + SaveLoad.EnCode(SAVEDATA.data.equip_item[i].count) + ",";
			str1 = str1 + SaveLoad.EnCode(SAVEDATA.data.equip_item[i].max_carry) + "#";
			
			str2 = str2 + SAVEDATA.data.equip_item[i].id + ",";
			str2 = str2 + SAVEDATA.data.equip_item[i].count + ",";
			str2 = str2 + SAVEDATA.data.equip_item[i].max_carry + "#";
		}
		
		SaveLoad.SaveDataSTRING(-1, 4, str1);
		SaveLoad.SaveDataSTRING(-1, 20, str2);
	}
	
	public static void LoadEquipItem()
	{
		// With no encoded data nothing is loaded. A missing plain slot splits to a single empty
		// piece and fails the length check below.
		string load = SaveLoad.LoadDataSTRING(-1, 4, string.Empty);
		if(load.Length <= 0)
			return;
		string load_check = SaveLoad.LoadDataSTRING(-1, 20, string.Empty);
		
		string[] list_str = load.Split('#');
		string[] list_str_check = load_check.Split('#');
		
		if(list_str.Length != list_str_check.Length)
			return;
		
		for(int i = 0; i < list_str.Length; ++i)
		{
			// The trailing '#' leaves an empty last piece, which ends the loop.
			if(list_str[i].Length <= 0)
				break;
			
			string[] list_details = list_str[i].Split(',');
			string[] list_details_check = list_str_check[i].Split(',');
			
			// Each field is decoded and compared with its plain copy; a mismatch skips only this
			// equipment entry and leaves its current value.
			int id = SaveLoad.DeCode(list_details[0]);
			if(id != int.Parse(list_details_check[0]))
				continue;
			int count = SaveLoad.DeCode(list_details[1]);
			if(count != int.Parse(list_details_check[1]))
				continue;
			int max_carry = SaveLoad.DeCode(list_details[2]);
			if(max_carry != int.Parse(list_details_check[2]))
				continue;
			
			SAVEDATA.data.equip_item[i].id = id;
			SAVEDATA.data.equip_item[i].count = count;
			SAVEDATA.data.equip_item[i].max_carry = max_carry;
			
			// Item 1003 is removed from equipment on load by zeroing the entry.
			if(SAVEDATA.data.equip_item[i].id == 1003)
			{
				SAVEDATA.data.equip_item[i].id = 0;
				SAVEDATA.data.equip_item[i].count = 0;
				SAVEDATA.data.equip_item[i].max_carry = 0;
			}
		}
	}
	
	/// <summary>
	/// The roles are the reverse of equipment: slot 5 holds the plain 'id,count,equip#' records and
	/// slot 21 the encoded ones. Hashtable order is unspecified, but both strings come from the
	/// same pass, so record i lines up in each.
	/// </summary>
	public static void SaveOwnItem()
	{
		string str1 = string.Empty;
		string str2 = string.Empty;
		
		foreach (DictionaryEntry entry in MemberProfile.item)
		{
			TransferItem each = entry.Value as TransferItem;
			str1 = str1 + each.id + ",";
			str1 = str1 + each.count + ",";
			str1 = str1 + (each.isEquip? 1: 0) + "#";
			
			str2 = str2 + SaveLoad.EnCode(each.id) + ",";
			str2 = str2 + SaveLoad.EnCode(each.count) + ",";
			str2 = str2 + SaveLoad.EnCode(each.isEquip? 1: 0) + "#";
		}
		
		SaveLoad.SaveDataSTRING(-1, 5, str1);
		SaveLoad.SaveDataSTRING(-1, 21, str2);
	}
	
	public static void LoadOwnItem()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 5, string.Empty);
		if(load.Length <= 0)
			return;
		string load_check = SaveLoad.LoadDataSTRING(-1, 21, string.Empty);
		if(load_check.Length <= 0)
			return;
		
		string[] list_str = load.Split('#');
		string[] list_str_check = load_check.Split('#');
		
		if(list_str.Length != list_str_check.Length)
			return;
		
		for(int i = 0; i < list_str.Length; ++i)
		{
			if(list_str[i].Length <= 0)
				break;
			
			string[] list_details = list_str[i].Split(',');
			string[] list_details_check = list_str_check[i].Split(',');
			
			// Unlike equipment, the first mismatching field ends the whole load. Items stored
			// before it stay in MemberProfile.item.
			int id = int.Parse(list_details[0]);
			if(id != SaveLoad.DeCode(list_details_check[0]))
				return;
			
			int count = int.Parse(list_details[1]);
			if(count != SaveLoad.DeCode(list_details_check[1]))
				return;
			
			bool equip = int.Parse(list_details[2]) == 1;
			if(equip != (SaveLoad.DeCode(list_details_check[2]) == 1))
				return;
			
			TransferItem item = new TransferItem();
			item.id = id;
			item.count = count;
			item.isEquip = equip;
			// Keyed by id, so a repeated id overwrites the earlier record.
			MemberProfile.item[id] = item;
		}
	}
	
	/// <summary>
	/// Writes 'id;count,' records for each owned role, encoded in slot 6 and plain in slot 25.
	/// </summary>
	public static void SaveOwnRole()
	{
		string str1 = null, str2 = null;
		
		for(int i = 0; i < SAVEDATA.data.list_ownrole.Count; ++i)
		{
			str1 = str1 + SaveLoad.EnCode(SAVEDATA.data.list_ownrole[i].id) + ";";
			str1 = str1 + SaveLoad.EnCode(SAVEDATA.data.list_ownrole[i].count) + ",";
			
			str2 = str2 + SAVEDATA.data.list_ownrole[i].id + ";";
			str2 = str2 + SAVEDATA.data.list_ownrole[i].count + ",";
		}
		
		SaveLoad.SaveDataSTRING(-1, 6, str1);
		SaveLoad.SaveDataSTRING(-1, 25, str2);
	}
	
	public static void LoadOwnRole()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 6, string.Empty);
		string load_check = SaveLoad.LoadDataSTRING(-1, 25, string.Empty);
		if(load.Length <= 0)
			return;
		
		// Records split on ',' and fields on ';'. For example, plain '6040001;1,' gives the record
		// '6040001;1' and an empty tail that stops the loop.
		string[] list_str = load.Split(',');
		string[] list_str_check = load_check.Split(',');
		// When the record counts differ, only the two lengths are logged and no roles are loaded.
		if(list_str.Length != list_str_check.Length)
			Debug.Log(list_str.Length + ", " + list_str_check.Length);
		else
		{
			for(int i = 0; i < list_str.Length; ++i)
			{
				if (list_str[i].Length <= 0)
				{
					break;
				}
			
				string[] data_list = list_str[i].Split(';');
				string[] data_check = list_str_check[i].Split(';');
				
				C_OWN info = new C_OWN();
				info.id = SaveLoad.DeCode(data_list[0]);
				if(info.id != int.Parse(data_check[0]))
				{
					continue;
				}
				
				info.count = SaveLoad.DeCode(data_list[1]);
				if(info.count != int.Parse(data_check[1]))
				{
					continue;
				}
				// Appended without clearing list_ownrole, so any roles already in it stay ahead of
				// the loaded ones.
				SAVEDATA.data.list_ownrole.Add(info);
			}
			
			// In lite builds, a HasRole result of 0 for role 6030001 adds that role and rewrites
			// the role slots.
			if(Global.bLite && SAVEDATA.data.HasRole(6030001) == 0)
			{
				SAVEDATA.data.UnLockRole(6030001, -1);
				SaveOwnRole();
			}
		}
	}
	
	/// <summary>
	/// MemberProfile.weapon maps weapon id to level. It is written as 'id;lv,' records, plain in
	/// slot 43 and encoded in slot 44.
	/// </summary>
	public static void SaveOwnWeapon()
	{
		string str1 = null;
		string str2 = null;
		
		foreach(KeyValuePair<int, int> each in MemberProfile.weapon)
		{
			str1 = str1 + each.Key + ";" + each.Value + ",";
			str2 = str2 + SaveLoad.EnCode(each.Key) + ";" + SaveLoad.EnCode(each.Value) + ",";
		}

		SaveLoad.SaveDataSTRING(-1, 43, str1);
		SaveLoad.SaveDataSTRING(-1, 44, str2);
	}
	
	public static void LoadOwnWeapon()
	{
		string load = null;
		string load_check = null;
		
		load = SaveLoad.LoadDataSTRING(-1, 43, string.Empty);
		load_check = SaveLoad.LoadDataSTRING(-1, 44, string.Empty);
		
		// Both slots must be non-empty; otherwise weapon levels stay as they are.
		if(load.Length > 0 && load_check.Length > 0)
		{
			string[] list_load = load.Split(',');
			string[] list_load_check = load_check.Split(',');
			
			if(list_load.Length != list_load_check.Length)
				return;
			
			for(int i = 0; i < list_load.Length; ++i)
			{
				// The empty tail after the final ',' ends the load, while a mismatched entry is
				// skipped with continue.
				if(list_load[i].Length <= 0)
					return;
				
				string[] list_inner = list_load[i].Split(';');
				string[] list_inner_check = list_load_check[i].Split(';');
				
				int wpn = 0;
				int lv = 0;
				
				wpn = int.Parse(list_inner[0]);
				if(wpn != SaveLoad.DeCode(list_inner_check[0]))
					continue;
				
				lv = int.Parse(list_inner[1]);
				if(lv != SaveLoad.DeCode(list_inner_check[1]))
					continue;
				
				MemberProfile.AssignWeaponLv(wpn, lv);
			}
		}
	}
	
	/// <summary>
	/// Two categories of two carry slots each. For example, {{11,12},{21,22}} gives plain
	/// '11;12;,21;22;,' in slot 27, and the encoded form goes to slot 8.
	/// </summary>
	public static void SaveCarryWeapon()
	{
		string str1 = null, str2 = null;
		
		for(int i = 0; i < 2; ++i)
		{
			for(int j = 0; j < 2; ++j)
			{
				str1 = str1 + SaveLoad.EnCode(SAVEDATA.data.carry_wpn[i][j]) + ";";
				str2 = str2 + SAVEDATA.data.carry_wpn[i][j] + ";";
			}
			str1 = str1 + ",";
			str2 = str2 + ",";
		}
		
		SaveLoad.SaveDataSTRING(-1, 8, str1);
		SaveLoad.SaveDataSTRING(-1, 27, str2);
	}
	
	public static void LoadCarryWeapon()
	{
		// Without the encoded slot, the load logs a warning and keeps the current carry setup.
		string load = SaveLoad.LoadDataSTRING(-1, 8, string.Empty);
		if(load.Length <= 0)
		{
			Debug.LogWarning("*CarryWeapon Load warning - no weapon");
			return;
		}
		string load_check = SaveLoad.LoadDataSTRING(-1, 27, string.Empty);
		
		string[] list_load = load.Split(',');
		string[] list_load_check = load_check.Split(',');
		
		if(list_load.Length != list_load_check.Length)
			return;
		
		for(int i = 0; i < list_load.Length; ++i)
		{
			// The category comes from the record's position, so records must stay in
			// EM_WEAPONCATEGORY order.
			if(list_load[i].Length <= 0)
				return;
			
			string[] list_inner = list_load[i].Split(';');
			string[] list_inner_check = list_load_check[i].Split(';');
			
			for(int j = 0; j < list_inner.Length; ++j)
			{
				// j is the carry slot within category i. The piece after the last ';' is empty and
				// ends the row, and a mismatching weapon leaves its slot unchanged.
				if(list_inner[j].Length <= 0)
					break;
				
				int wpn = SaveLoad.DeCode(list_inner[j]);
				if(wpn != int.Parse(list_inner_check[j]))
					continue;
				
				SAVEDATA.data.CarryWeapon((EM_WEAPONCATEGORY)i, wpn, j);
			}
		}
	}
	
	/// <summary>
	/// Writes RANKINFO.list.Count rows of 20 entries, with rows ending in ';' and entries in ','.
	/// Slot 28 holds plain and 29 encoded list_score_a; slot 30 holds plain and 31 encoded
	/// list_score_m. Both lists need at least that many rows of 20.
	/// </summary>
	public static void SaveScore()
	{
		string str_old = string.Empty;
		string str_old_check = string.Empty;
		string str_max = string.Empty;
		string str_max_check = string.Empty;
		
		for(int i = 0; i < RANKINFO.list.Count; ++i)
		{
			for(int j = 0; j < 20; ++j)
			{
				str_old = str_old + SAVEDATA.data.list_score_a[i][j] + ",";
				str_old_check = str_old_check + SaveLoad.EnCode(SAVEDATA.data.list_score_a[i][j]) + ",";
				
				str_max = str_max + SAVEDATA.data.list_score_m[i][j] + ",";
				str_max_check = str_max_check + SaveLoad.EnCode(SAVEDATA.data.list_score_m[i][j]) + ",";
			}
			
			str_old = str_old + ";";
			str_old_check = str_old_check + ";";
			
			str_max = str_max + ";";
			str_max_check = str_max_check + ";";
		}
		
		SaveLoad.SaveDataSTRING(-1, 28, str_old);
		SaveLoad.SaveDataSTRING(-1, 29, str_old_check);
		SaveLoad.SaveDataSTRING(-1, 30, str_max);
		SaveLoad.SaveDataSTRING(-1, 31, str_max_check);
	}
	
	public static void LoadScore()
	{
		// Each call reads its plain slot at tag and the encoded copy at tag+1. list_score_m is
		// loaded second because its pass rewrites both tables after a migration.
		LoadScore(28, SAVEDATA.data.list_score_a);
		LoadScore(30, SAVEDATA.data.list_score_m);
	}
	
	private static void LoadScore(int tag, System.Collections.Generic.List<int>[] list)
	{
		string load = SaveLoad.LoadDataSTRING(-1, tag, string.Empty);
		string load_check = SaveLoad.LoadDataSTRING(-1, tag + 1, string.Empty);
		if(load.Length <= 0)
		{
			Debug.LogWarning("*Score Load warning - no score");
		}
		else
		{
			string[] list_load = load.Split(';');
			string[] list_load_check = load_check.Split(';');
			
			if(list_load.Length == list_load_check.Length)
			{
				for(int i = 0; i < list_load.Length; ++i)
				{
					if(list_load[i].Length <= 0)
						break;
					
					string[] list_inner = list_load[i].Split(',');
					string[] list_inner_check = list_load_check[i].Split(',');
					
					for(int j = 0; j < list_inner.Length; ++j)
					{
						if(list_inner[j].Length <= 0)
							break;
						
						// The first mismatch in a row stops that row; later rows still load.
						int tmp = SaveLoad.DeCode(list_inner_check[j]);
						if(tmp != int.Parse(list_inner[j]))
							break;
						list[i][j] = tmp;
					}
				}
			}
			
			//compensate
			if(MyGameSetting.ver != SAVEDATA.data.version)
			{
				// When the build differs from the saved version and the build is "2.1", row 4
				// moves into row 3 and row 4 is zeroed. This needs at least five rows.
				if(MyGameSetting.ver == "2.1")
				{
					for(int i = 0; i < list[4].Count; ++i)
					{
						list[3][i] = list[4][i];
						list[4][i] = 0;
					}
					
					// By the tag-30 pass, both lists are migrated, so SaveScore persists them
					// together.
					if(tag == 30)
						SaveScore();
				}
			}
		}
	}
	
	public static void SaveVersion()
	{
		SaveLoad.SaveDataSTRING(-1, 0, MyGameSetting.ver);	
	}
	
	public static void LoadVersion()
	{
		// Saves without a version slot read as "1.0", which differs from any current build in the
		// comparisons that follow.
		SAVEDATA.data.version = SaveLoad.LoadDataSTRING(-1, 0, "1.0");	
	}
	
	public static void SaveAuto()
	{
		SaveLoad.SaveDataINT(-1, 11, SAVEDATA.data.autofire);	
	}
	
	public static void LoadAuto()
	{
		// Autofire is slot 11 and defaults to 1; the mission count is slot 12 and also defaults to
		// 1.
		SAVEDATA.data.autofire = SaveLoad.LoadDataINT(-1, 11, 1);
	}
	
	public static void SaveMissionCount()
	{
		SaveLoad.SaveDataINT(-1, 12, SAVEDATA.data.mission_count);	
	}
	
	public static void LoadMissionCount()
	{
		SAVEDATA.data.mission_count = SaveLoad.LoadDataINT(-1, 12, 1);	
	}
	
	/// <summary>
	/// Missions are stored unchecked as 'id;complete_count;go,' records in slot 13.
	/// </summary>
	public static void SaveMission()
	{
		string str = null;
		
		for(int i = 0;i < SAVEDATA.data.list_mission.Count;i++)
		{
			str = str + SAVEDATA.data.list_mission[i].id_mission + ";";
			str = str + SAVEDATA.data.list_mission[i].complete_count + ";";
			str = str + SAVEDATA.data.list_mission[i].go + ",";
		}
		
		SaveLoad.SaveDataSTRING(-1, 13, str);	
	}
	
	public static void LoadMission()
	{
		// Cleared first so the list mirrors the slot. An empty slot splits to one empty piece and
		// leaves the list empty.
		SAVEDATA.data.list_mission.Clear();
		
		string load = SaveLoad.LoadDataSTRING(-1, 13, string.Empty);
		
		string[] list_str = load.Split(',');
			
		for(int i = 0; i < list_str.Length; ++i)
		{
			if(list_str[i].Length <= 0)
				return;
			
			string[] data_list = list_str[i].Split(';');
			
			MISSIONSAVEINFO info = new MISSIONSAVEINFO();
			info.id_mission = int.Parse(data_list[0]);
			info.complete_count = int.Parse(data_list[1]);
			info.go = int.Parse(data_list[2]);
			SAVEDATA.data.list_mission.Add(info);
		}
	}

	public static void SaveRate()
	{
		// The rate count goes to slot 33 and the rate to slot 34, both defaulting to 0 on load.
		SaveLoad.SaveDataINT(-1, 33, ManagerRate.rate_count);	
		SaveLoad.SaveDataINT(-1, 34, ManagerRate.rate);	
	}
	
	public static void LoadRate()
	{
		ManagerRate.rate_count = SaveLoad.LoadDataINT(-1, 33, 0);	
		ManagerRate.rate = SaveLoad.LoadDataINT(-1, 34, 0);	
	}
	
	public static void SaveFirstBuy()
	{
		// Slot 35; OfficialCompensate reads firstbuy to choose between its two packages.
		SaveLoad.SaveDataINT(-1, 35, SAVEDATA.data.firstbuy);	
	}
	
	public static void LoadFirstBuy()
	{
		SAVEDATA.data.firstbuy = SaveLoad.LoadDataINT(-1, 35, 0);	
	}
	
	/// <summary>
	/// When slot 14 holds a time, this restores FirstOpen and returns false. Otherwise it stamps
	/// the current time as first open, previous open and previous close, saves them, and returns
	/// true. The parser expects six '/'-separated integers in the order year, month, day, hour,
	/// minute, second, so Utility.DateTimeToString must produce that layout.
	/// </summary>
	public static bool SetFirstOpenTime()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 14, string.Empty);
		if(load.Length > 0)
		{
			string[] list = load.Split('/');
			GAMETIMEINFO.info.FirstOpen = new System.DateTime(
				int.Parse(list[0]),
				int.Parse(list[1]),
				int.Parse(list[2]),
				int.Parse(list[3]),
				int.Parse(list[4]),
				int.Parse(list[5])
			);
			
			return false;
		}
		
		GAMETIMEINFO.info.FirstOpen = System.DateTime.Now;
		GAMETIMEINFO.info.PreOpen = System.DateTime.Now;
		GAMETIMEINFO.info.PreClose = System.DateTime.Now;
		
		load = Utility.DateTimeToString(System.DateTime.Now);
		SaveLoad.SaveDataSTRING(-1, 14, load);
		
		SavePreOpenTime();
		SavePreCloseTime();
		
		return true;
	}
	
	public static void SavePreOpenTime()
	{
		// Previous open time is stored in slot 15 in the same six-field format.
		string load = Utility.DateTimeToString(GAMETIMEINFO.info.PreOpen);
		SaveLoad.SaveDataSTRING(-1, 15, load);
	}
	
	public static void LoadPreOpenTime()
	{
		// A missing slot falls back to the current time.
		string load = SaveLoad.LoadDataSTRING(-1, 15, string.Empty);
		
		if(load.Length > 0)
		{
			string[] list = load.Split('/');
			
			GAMETIMEINFO.info.PreOpen = new System.DateTime(
				int.Parse(list[0]),
				int.Parse(list[1]),
				int.Parse(list[2]),
				int.Parse(list[3]),
				int.Parse(list[4]),
				int.Parse(list[5])
			);
		}
		else
			GAMETIMEINFO.info.PreOpen = System.DateTime.Now;
	}
	
	public static void SavePreCloseTime()
	{
		// Previous close time is stored in slot 16 in the same six-field format; a missing slot
		// loads as the current time.
		string load = Utility.DateTimeToString(GAMETIMEINFO.info.PreClose);
		SaveLoad.SaveDataSTRING(-1, 16, load);
	}
	
	public static void LoadPreCloseTime()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 16, string.Empty);
		
		if(load.Length > 0)
		{
			string[] list = load.Split('/');
			
			GAMETIMEINFO.info.PreClose = new System.DateTime(
				int.Parse(list[0]),
				int.Parse(list[1]),
				int.Parse(list[2]),
				int.Parse(list[3]),
				int.Parse(list[4]),
				int.Parse(list[5])
			);
		}
		else
			GAMETIMEINFO.info.PreClose = System.DateTime.Now;
	}
	
	/// <summary>
	/// Adds duration to the stored total in slot 18 and flushes at once. For example, a stored 300
	/// plus 45 writes and returns 345.
	/// </summary>
	public static int SaveTotalGameTime(int duration)
	{
		int total = LoadTotalGameTime();
		total += duration;
		SaveLoad.SaveDataINT(-1, 18, total);
		SaveLoad.SaveImmediately();
		return total;
	}
	
	public static int LoadTotalGameTime()
	{
		return SaveLoad.LoadDataINT(-1, 18, 0);
	}
	
	public static void SaveDailyGameTime()
	{
		// Daily play time is slot 17, defaulting to 0.
		SaveLoad.SaveDataINT(-1, 17, GAMETIMEINFO.info.daily);
	}
	
	public static void LoadDailyGameTime()
	{
		GAMETIMEINFO.info.daily = SaveLoad.LoadDataINT(-1, 17, 0);
	}
	
	public static void SaveDailyPlay()
	{
		// Stamps the current time in slot 19. LoadDailyPlay returns the raw string, or empty when
		// the slot was never written.
		string load = Utility.DateTimeToString(System.DateTime.Now);
		SaveLoad.SaveDataSTRING(-1, 19, load);
	}
	
	public static string LoadDailyPlay()
	{
		return SaveLoad.LoadDataSTRING(-1, 19, string.Empty);
	}
	
	/// <summary>
	/// Unlocked stage ids are written as ',' lists, encoded in slot 37 and plain in slot 38.
	/// </summary>
	public static void SaveStage()
	{
		string str1 = null;
		string str2 = null;
		
		for(int i = 0; i < SAVEDATA.data.list_unlockstage.Count; ++i)
		{
			str1 = str1 + SaveLoad.EnCode(SAVEDATA.data.list_unlockstage[i]) + ",";
			str2 = str2 + SAVEDATA.data.list_unlockstage[i] + ",";
		}
		
		SaveLoad.SaveDataSTRING(-1, 37, str1);
		SaveLoad.SaveDataSTRING(-1, 38, str2);
	}
	
	public static void LoadStage()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 37, string.Empty);
		string load_check = SaveLoad.LoadDataSTRING(-1, 38, string.Empty);
		
		// With no stage data, stages 101001 and 102001 are unlocked and saved straight away.
		if(load.Length <= 0)
		{
			//unlock stage001
			SAVEDATA.UnLockStage(new int[1], new int[1], 101001);
			SAVEDATA.UnLockStage(new int[1], new int[1], 102001);
			SaveStage();
		}
		else
		{
			string[] list_load = load.Split(',');
			string[] list_load_check = load_check.Split(',');
			
			if(list_load.Length != list_load_check.Length)
				return;
			
			for(int i = 0; i < list_load.Length; ++i)
			{
				if(list_load[i].Length <= 0)
					return;
				
				// Each id whose copies agree is unlocked; a mismatched id is skipped.
				int stageid = SaveLoad.DeCode(list_load[i]);
				if(stageid != int.Parse(list_load_check[i]))
					continue;
				
				SAVEDATA.UnLockStage(new int[1], new int[1], stageid);
			}
		}
	}
	
	public static void SaveUp()
	{
	}
	
	public static void LoadUp()
	{
	}
	
	/// <summary>
	/// Seed levels are stored as 'id;lv,' records, plain in slot 45 and encoded in slot 46.
	/// </summary>
	public static void SaveSeedLv()
	{
		string str = string.Empty;
		string str_chk = string.Empty;
		
		for(int i = 0; i < SAVEDATA.data.list_seedLv.Count; ++i)
		{
			CL_WEAPONLV lv = SAVEDATA.data.list_seedLv[i];
			str = str + lv.id + ";";
			str_chk = str_chk + SaveLoad.EnCode(lv.id) + ";";
			
			str = str + lv.lv + ",";
			str_chk = str_chk + SaveLoad.EnCode(lv.lv) + ",";
		}
		
		SaveLoad.SaveDataSTRING(-1, 45, str);
		SaveLoad.SaveDataSTRING(-1, 46, str_chk);
	}
	
	public static void LoadSeedLv()
	{
		string str = SaveLoad.LoadDataSTRING(-1, 45, string.Empty);
		string str_chk = SaveLoad.LoadDataSTRING(-1, 46, string.Empty);
		
		//暫無存檔資料，取已持有種子做lv計算
		if(str.Length <= 0)
		{
			// With no seed-level slot, every owned seed item is converted into a level entry.
			for(int i = 0; i < SAVEDATA.data.list_ownitem.Count; ++i)
			{
				OWNITEM item = SAVEDATA.data.list_ownitem[i];
				// Seed items are those whose id divided by 1000 is 3, that is, ids 3000 to 3999.
				if(item.id / 1000 != 3)
					continue;
				
				CL_WEAPONLV data = new CL_WEAPONLV();
				CL_SEEDUPINFO seed = CL_SEEDUPINFO.GetData(item.id);
				data.id = item.id;
				// The level comes from the held stack's total shop price, truncated to int. For
				// example, price 200 with count 3 passes 600 to GetLv.
				data.lv = CL_SEEDUPINFO.GetLv(item.id, (int)(SHOPITEMINFO.GetData(EM_ITEMCATEGORY.seed, item.id).price * item.count));
				
				//移除已轉換之種子存貨
				item.count = -1;
				
				SAVEDATA.data.list_seedLv.Add(data);
			}
			
			// Both are saved, so the next launch finds slot 45 and skips this conversion.
			SaveOwnItem();
			SaveSeedLv();
		}
		else
		{
			string[] list = str.Split(',');
			string[] list_chk = str_chk.Split(',');
			
			if(list.Length != list_chk.Length)
				return;
			
			bool bRestoreItem = false;
			for(int i = 0; i < list.Length; ++i)
			{
				// An empty or mismatching entry ends the load; levels added before it remain.
				if(list[i].Length <= 0 || list_chk[i].Length <= 0)
					return;
				
				string[] attr = list[i].Split(';');
				string[] attr_chk = list_chk[i].Split(';');
				
				int id = int.Parse(attr[0]);
				if(id != SaveLoad.DeCode(attr_chk[0]))
					return;
				
				int lv = int.Parse(attr[1]);
				if(lv != SaveLoad.DeCode(attr_chk[1]))
					return;
				
				CL_WEAPONLV data = new CL_WEAPONLV();
				data.id = id;
				data.lv = lv;
				
				SAVEDATA.data.list_seedLv.Add(data);
				
				// A seed that has a level but no owned-item entry gets one through BuyItem with
				// count -1, the same count the conversion leaves. Owned items are then saved once
				// after the loop.
				if(SAVEDATA.data.GetOwnItem(id) == null)
				{
					bRestoreItem = true;
					SAVEDATA.data.BuyItem(id, -1, 0);
				}
			}
			
			if(bRestoreItem)
				SaveOwnItem();
		}
	}
	
	/// <summary>
	/// Stars per stage are written as 'stageID|star,' records, plain in slot 47 and encoded in slot
	/// 48.
	/// </summary>
	public static void SaveMapStar()
	{
		string str = string.Empty;
		string str_chk = string.Empty;
		
		foreach(DictionaryEntry entry in MemberProfile.stageData)
		{
			StageData data = entry.Value as StageData;
			str = str + data.stageID + "|" + data.star + ",";
			str_chk = str_chk + SaveLoad.EnCode(data.stageID) + "|" + SaveLoad.EnCode(data.star) + ",";
		}
		
		SaveLoad.SaveDataSTRING(-1, 47, str);
		SaveLoad.SaveDataSTRING(-1, 48, str_chk);
	}
	
	public static void LoadMapStar()
	{
		// Only the encoded slot 48 is read, and both fields are decoded from it; slot 47 is not
		// used here.
		string str = SaveLoad.LoadDataSTRING(-1, 48, string.Empty);
		
		if(str.Length > 0)
		{
			string[] list = str.Split(',');
			
			for(int i = 0; i < list.Length; ++i)
			{
				if(list[i].Length <= 0)
					return;
				
				string[] attr = list[i].Split('|');
				
				int stageID = SaveLoad.DeCode(attr[0]);
				int star = SaveLoad.DeCode(attr[1]);
				
				MemberProfile.SetStar(stageID, star);
			}
		}
		//set initial star data according to lastStage
		else if(MemberProfile.lastStage >= 101001)
		{
			// Without star data, every known stage up to MemberProfile.lastStage gets 3 stars. The
			// result depends on LoadLastStage having set lastStage before this runs.
			int id = 101001;
			bool isStage = false;
			
			for(;;)
			{
				if(TableStageSetting.HaveStage(id))
				{
					isStage = true;
					if(id <= MemberProfile.lastStage)
						MemberProfile.SetStar(id, 3);
					
					++id;
				}
				else
				{
					// A block whose first id has no stage ends the walk, so stage blocks must be
					// numbered one after another.
					if(isStage == false)
						return;
					else
					{
						isStage = false;
						// Jumps to the first id of the next block. For example, a missing 101011
						// gives (101 + 1) * 1000 + 1 = 102001.
						id = (id / 1000 + 1) * 1000 + 1;
					}
				}
			}
		}
	}
	
	public static void SaveMemberAccount()
	{	
	}
	
	public static void LoadMemberAccount()
	{
	}
	
	public static void SaveToken()
	{
		// The token is stored raw in slot 51 and flushed at once.
		SaveLoad.SaveDataSTRING(-1, 51, MemberProfile.token);
		SaveLoad.SaveImmediately();
	}
	
	public static void LoadToken()
	{
		MemberProfile.token = SaveLoad.LoadDataSTRING(-1, 51, string.Empty);
	}
	
	/// <summary>
	/// Saves only characters in state 2 as '#'-ended records: the id, then an lv and exp pair per
	/// exp entry, then each equipped weapon id. The plain copy goes to slot 52 and the encoded copy
	/// to slot 53.
	/// </summary>
	public static void SaveCharacterInfo()
	{
		string str1 = string.Empty;
		string str2 = string.Empty;
		
		for(int i = 0; i < MyCharacterInfo.locals.Count; ++i)
		{
			MyCharacterInfo info = MyCharacterInfo.locals[i];
			if(info.state != 2)
				continue;
			
			str1 = str1 + string.Empty + SaveLoad.EnCode(info.id) + ",";
			str2 = str2 + string.Empty + info.id + ",";
			
			for(int j = 0; j < info.exp.Length; ++j)
			{
				str1 = str1 + string.Empty + SaveLoad.EnCode(info.lv[j]) + ",";
				str1 = str1 + string.Empty + SaveLoad.EnCode(info.exp[j]) + ",";
				
				str2 = str2 + string.Empty + info.lv[j] + ",";
				str2 = str2 + string.Empty + info.exp[j] + ",";
			}
			
			for(int j = 0; j < info.equipWeapon.Length; ++j)
			{
				str1 = str1 + string.Empty + SaveLoad.EnCode(info.equipWeapon[j]) + ",";
				str2 = str2 + string.Empty + info.equipWeapon[j] + ",";
			}
			
			str1 = str1 + "#";
			str2 = str2 + "#";
		}
		
		SaveLoad.SaveDataSTRING(-1, 52, str2);
		SaveLoad.SaveDataSTRING(-1, 53, str1);
	}
	
	public static void LoadCharacterInfo()
	{
		// Clears locals first. When either slot is missing, it adds character 6040001 in state 2
		// with lv[0] 60; when the record counts differ, it adds the same character with zero
		// levels.
		MyCharacterInfo.locals.Clear();
		
		string str1 = SaveLoad.LoadDataSTRING(-1, 53, string.Empty);
		string str2 = SaveLoad.LoadDataSTRING(-1, 52, string.Empty);
		
		if(str1.Length == 0 || str2.Length == 0)
		{
			MyCharacterInfo.Add(6040001, 2, new int[3]{ 60, 0, 0 }, new int[3], null);
		}
		else
		{
			string[] lst1 = str1.Split('#');
			string[] lst2 = str2.Split('#');
			if(lst1.Length != lst2.Length)
			{
				MyCharacterInfo.Add(6040001, 2, new int[3], new int[3], null);
			}
			else
			{
				for(int i = 0; i < lst1.Length; ++i)
				{
					if(lst1[i].Length <= 0)
						return;
					
					int idx = 0;
					
					string[] data1 = lst1[i].Split(',');
					string[] data2 = lst2[i].Split(',');
					
					// idx walks the record with pre-increment: 0 is the id, 1 to 6 hold three
					// lv/exp pairs, then MemberProfile.maxWeapon weapon ids follow. The record
					// must have been saved with three exp entries and maxWeapon weapons.
					int id = int.Parse(data2[idx]);
					// An id mismatch stops loading and keeps the characters added so far.
					if(id != SaveLoad.DeCode(data1[idx]))
						return;
					
					int[] lv = new int[3];
					int[] exp = new int[3];
					bool bMatch = true;
					for(int j = 0; j < 3; ++j)
					{
						lv[j] = int.Parse(data2[++idx]);
						if(lv[j] != SaveLoad.DeCode(data1[idx]))
						{
							bMatch = false;
							break;
						}
						
						exp[j] = int.Parse(data2[++idx]);
						if(exp[j] != SaveLoad.DeCode(data1[idx]))
						{
							bMatch = false;
							break;
						}
					}
					
					int[] list = new int[MemberProfile.maxWeapon];
					for(int j = 0; j < MemberProfile.maxWeapon; ++j)
					{
						list[j] = int.Parse(data2[++idx]);
						if(list[j] != SaveLoad.DeCode(data1[idx]))
						{
							bMatch = false;
							break;
						}
					}
					
					if(bMatch)
					{
						// Every accepted record has lv[0] set to 60, whatever value was saved.
						lv[0] = 60;
						MyCharacterInfo.Add( id, 2, lv, exp, list );
					}
					else
					{
						// A field mismatch adds the default character with zero levels and stops
						// reading further records.
						MyCharacterInfo.Add(6040001, 2, new int[3], new int[3], null);
						break;
					}
				}
			}
		}
	}
	
	public static void SaveLastStage()
	{
		// The last stage is stored as an int in slot 54 with an encoded copy in slot 55.
		// LoadLastStage accepts it only when positive and matching; otherwise lastStage is left
		// unchanged.
		string str = SaveLoad.EnCode(MemberProfile.lastStage);
		SaveLoad.SaveDataINT(-1, 54, MemberProfile.lastStage);
		SaveLoad.SaveDataSTRING(-1, 55, str);
	}
	
	public static void LoadLastStage()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 55, string.Empty);
		int val = SaveLoad.LoadDataINT(-1, 54, 0);
		
		if(val > 0 && val == SaveLoad.DeCode(load))
			MemberProfile.lastStage = val;
	}
	
	public static void SaveSendStrength(string str)
	{
		// Stores the given JSON raw in slot 56. The loader restores only its "time" field and
		// empties the friend list rather than refilling it.
		SaveLoad.SaveDataSTRING(-1, 56, str);
	}
	
	public static void LoadSendStrength()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 56, string.Empty);
		if(load.Length <= 0)
			return;
		
		JsonData json = JsonMapper.ToObject<JsonData>(load);
		CacheData.sendStrengthTime = json["time"].ToString();
		CacheData.sendStrengthFriend.Clear();
	}
	
	public static void SaveAskStrength(string str)
	{
		// Same handling as SendStrength, using slot 57 and the ask fields.
		SaveLoad.SaveDataSTRING(-1, 57, str);
	}
	
	public static void LoadAskStrength()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 57, string.Empty);
		if(load.Length <= 0)
			return;
		
		JsonData json = JsonMapper.ToObject<JsonData>(load);
		CacheData.askStrengthTime = json["time"].ToString();
		CacheData.askStrengthFriend.Clear();
	}
	
	public static void SaveUseCharacter()
	{
		// Stored in slots 58 and 59; a missing or mismatched value makes LoadUseCharacter select
		// 6040001.
		string str = SaveLoad.EnCode(MemberProfile.useCharacter);
		SaveLoad.SaveDataINT(-1, 58, MemberProfile.useCharacter);
		SaveLoad.SaveDataSTRING(-1, 59, str);
	}
	
	public static void LoadUseCharacter()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 59, string.Empty);
		int val = SaveLoad.LoadDataINT(-1, 58, 0);
		
		if(val > 0 && val == SaveLoad.DeCode(load))
			MemberProfile.useCharacter = val;
		else
			MemberProfile.useCharacter = 6040001;
	}
	
	/// <summary>
	/// Writes 'role,trait,lv,index,...#' per role to slot tag. An MD5 of the content plus the tag's
	/// name goes to slot tag+2.
	/// </summary>
	static string SaveTrait(SAVEDATATAG tag, Hashtable table)
	{
		// An empty table writes nothing, so the previously saved traits stay in the slot.
		if(table.Count <= 0)
			return string.Empty;
		
		string content = null;
		foreach(DictionaryEntry entry in table)
		{
			content = content + entry.Key.ToString();
			List<TraitInfo> lst = entry.Value as List<TraitInfo>;
			for(int i = 0; i < lst.Count; ++i)
			{
				content = content + ",";
				content = content + lst[i].trait;
				content = content + ",";
				content = content + lst[i].lv;
				content = content + ",";
				content = content + lst[i].index;
			}
			content = content + "#";
		}
		
		SaveLoad.SaveDataSTRING(-1, (int)tag, content);
		SaveLoad.SaveDataSTRING(-1, (int)tag + 2, ServerVerifyTool.MD5(content + tag.ToString()));
		
		return null;
	}
	
	public static void SaveTrait()
	{
		SaveTrait(SAVEDATATAG.PUBLIC_COMMONTRAIT, PlayerTrait.tableRoleCommonTrait);
		SaveTrait(SAVEDATATAG.PUBLIC_UNIQUETRAIT, PlayerTrait.tableRoleUniqueTrait);
	}
	
	static void LoadTrait(SAVEDATATAG tag, TraitType type)
	{
		string content = SaveLoad.LoadDataSTRING(-1, (int)tag, string.Empty);
		string contentCheck = SaveLoad.LoadDataSTRING(-1, (int)tag + 2, string.Empty);
		// A missing check value returns silently. A failed MD5 comparison logs the stored and
		// recomputed values, then returns without restoring anything.
		if(contentCheck.Length <= 0 || contentCheck.Equals(ServerVerifyTool.MD5(content + tag.ToString())) == false)
		{
			if(contentCheck.Length > 0)
			{
				Debug.Log("* LoadTrait fail - " + tag.ToString());
				Debug.Log("str : " + content);
				Debug.Log("strCheck : " + contentCheck);
				Debug.Log("MD5 : " + ServerVerifyTool.MD5(content + tag.ToString()));
			}
			return;
		}
		
		string[] list = content.Split('#');
		for(int i = 0; i < list.Length; ++i)
		{
			// Pieces shorter than two characters, such as the empty tail after the final '#', end
			// parsing.
			if(list[i].Length < 2)
				return;
			
			List<TraitInfo> lst = new List<TraitInfo>();
			
			string[] attr = list[i].Split(',');
			int roleID = int.Parse(attr[0]);
			// After the role id, fields come in threes and t advances by three per pass. For
			// example, '6040001,5,2,0' restores trait 5 at level 2, index 0, for role 6040001.
			for(int t=1; t<attr.Length;)
			{
				int trait = int.Parse(attr[t++]);
				int lv = int.Parse(attr[t++]);
				int index = int.Parse(attr[t++]);
				PlayerTrait.Restore(roleID, type, index, trait, lv);
			}
		}
	}
	
	public static void LoadTrait()
	{
		LoadTrait(SAVEDATATAG.PUBLIC_COMMONTRAIT, TraitType.common);
		LoadTrait(SAVEDATATAG.PUBLIC_UNIQUETRAIT, TraitType.unique);
	}
	
	public static void SaveCostStrengthTime()
	{
		// Stores the cost-strength time string raw in slot 66.
		SaveLoad.SaveDataSTRING(-1, 66, CacheData.costStrengthTime);
	}
	
	public static void LoadCostStrengthTime()
	{
		CacheData.costStrengthTime = SaveLoad.LoadDataSTRING(-1, 66, string.Empty);
	}
		
	public static void SaveMaterial()
	{
		// An empty material dictionary is not written, so an older slot 67 value stays in place.
		if(MemberProfile.material.Count == 0)
			return;
		
		SaveLoad.SaveDataSTRING(-1, 67, ServerVerifyTool.Encrypt3DES(JsonMapper.ToJson(MemberProfile.material), keyConfigure));
		SaveLoad.SaveImmediately();
	}
	
	public static void LoadMaterial()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 67, string.Empty);
		if(load.Length == 0)
			return;
		
		load = ServerVerifyTool.Decrypt3DES(load, keyConfigure);
		// NUL characters are removed from the decrypted text before JSON parsing.
		JsonData json = JsonMapper.ToObject<JsonData>(load.Replace("\0", string.Empty));
		IDictionary list = json as IDictionary;
		// JSON keys are strings and are parsed back to int ids. Values are merged into the
		// existing dictionary, overwriting any ids already present.
		foreach(string key in list.Keys)
			MemberProfile.material[int.Parse(key)] = int.Parse(json[key].ToString());
	}
	
	public static void SaveOption()
	{
		// Stored in slot 68 as 'quality,story' with 1 or 0 for each. A missing slot loads high
		// quality off and story on.
		string str = (GameOption.highQuality? "1": "0") + "," + (GameOption.showStory? "1": "0");
		SaveLoad.SaveDataSTRING(-1, 68, str);
	}
	
	public static void LoadOption()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 68, string.Empty);
		if(load.Length == 0)
		{
			GameOption.highQuality = false;
			GameOption.showStory = true;
		}
		else
		{
			string[] data = load.Split(',');
			GameOption.highQuality = data[0] == "1";
			GameOption.showStory = data[1] == "1";
		}
	}
	
	public static void SaveTutorial()
	{
		Debug.Log("SaveTutorial");
		if(MemberProfile.tutorial.Count == 0)
			return;
		
		Debug.Log("MemberProfile.tutorial.Count = " + MemberProfile.tutorial.Count);

		// Wraps the list under a "tutorial" key, then serialises it to JSON and 3DES-encrypts it
		// into slot 69.
		Hashtable table = new Hashtable();
		table.Add("tutorial", MemberProfile.tutorial);
		SaveLoad.SaveDataSTRING(-1, 69, ServerVerifyTool.Encrypt3DES(JsonMapper.ToJson(table), keyConfigure));
		SaveLoad.SaveImmediately();
	}
	
	public static void LoadTutorial()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 69, string.Empty);
		Debug.Log("tutorial = " + load);
		if(load.Length == 0)
			return;
		
		load = ServerVerifyTool.Decrypt3DES(load, keyConfigure);
		
		// The list is cleared only when slot 69 holds data, so an empty slot keeps the current
		// tutorial list.
		MemberProfile.tutorial.Clear();
		JsonData json = JsonMapper.ToObject<JsonData>(load);
		IDictionary list = json as IDictionary;
		if(list.Contains("tutorial"))
		{
			for(int i=0; i<json["tutorial"].Count; i++)
				MemberProfile.tutorial.Add( int.Parse(json["tutorial"][i].ToString()) );
		}
	}
	
	/// <summary>
	/// Writes 'id,idItem,atlasName,spriteName,count,type#' per reward to slot 70. No field may
	/// contain ',' or '#', or the loader's splits would misalign.
	/// </summary>
	public static void SaveTableReward()
	{
		if(TableReward.list.Count == 0)
			return;
		
		string content = null;
		for(int i = 0; i < TableReward.list.Count; ++i)
		{
			content = content + string.Empty + TableReward.list[i].id;
			content = content + "," + TableReward.list[i].idItem;
			content = content + "," + TableReward.list[i].atlasName;
			content = content + "," + TableReward.list[i].spriteName;
			content = content + "," + TableReward.list[i].count;
			content = content + "," + TableReward.list[i].type;
			content = content + "#";
		}
		
		SaveLoad.SaveDataSTRING(-1, 70, content);
	}
	
	public static void LoadTableReward()
	{
		string content = SaveLoad.LoadDataSTRING(-1, 70, string.Empty);
		if(content.Length == 0)
			return;
		
		// Rewards are appended to TableReward.list without clearing it first.
		string[] lst = content.Split('#');
		for(int i = 0; i < lst.Length; ++i)
		{
			if(lst[i].Length < 2)
				return;
			
			TableReward info = new TableReward();
			string[] data = lst[i].Split(',');
			info.id = int.Parse(data[0]);
			info.idItem = int.Parse(data[1]);
			info.atlasName = data[2];
			info.spriteName = data[3];
			info.count = int.Parse(data[4]);
			info.type = int.Parse(data[5]);
			TableReward.list.Add(info);
		}
	}
	
	public static void SaveTableDailyAward()
	{
		// Daily award values are written as a ',' list in slot 71; an empty list is not written.
		if(TableDailyAward.list.Count == 0)
			return;
		
		string content = null;
		for(int i = 0; i < TableDailyAward.list.Count; ++i)
			content = content + string.Empty + TableDailyAward.list[i] + ",";
		
		SaveLoad.SaveDataSTRING(-1, 71, content);
	}
	
	public static void LoadTableDailyAward()
	{
		string content = SaveLoad.LoadDataSTRING(-1, 71, string.Empty);
		if(content.Length == 0)
			return;
		
		string[] lst = content.Split(',');
		for(int i = 0; i < lst.Length; ++i)
		{
			if(lst[i].Length < 1)
				return;
			TableDailyAward.list.Add(int.Parse(lst[i]));
		}
	}
	
	public static void SaveEventUpdate()
	{
		// Always written, so an empty event list leaves slot 72 empty, unlike the reward tables.
		string content = string.Empty;
		for(int i=0; i<CacheData.eventUpdate.Count; i++)
			content = content + string.Empty + CacheData.eventUpdate[i] + ",";
		SaveLoad.SaveDataSTRING(-1, 72, content);
	}
	
	public static void LoadEventUpdate()
	{
		string content = SaveLoad.LoadDataSTRING(-1, 72, string.Empty);
		if(content.Length == 0)
			return;
		
		string[] lst = content.Split(',');
		for(int i=0; i<lst.Length; i++)
		{
			if(lst[i].Length < 1)
				return;
			CacheData.eventUpdate.Add(int.Parse(lst[i]));
		}
	}
	
	public static void SaveDailyReward()
	{
		// The continuous-login count is stored in slot 73; LoadDailyReward returns it, or 0 when
		// missing.
		SaveLoad.SaveDataINT(-1, 73, CacheData.continousLogin);
	}
	
	public static int LoadDailyReward()
	{
		return SaveLoad.LoadDataINT(-1, 73, 0);
	}
	
	public static void SaveIap(string str)
	{
		// The purchase string is stored raw in slot 74. LoadIap passes it, or an empty string, to
		// ManagerReceive.OnReceiveIap.
		SaveLoad.SaveDataSTRING(-1, 74, str);
	}
	
	public static void LoadIap()
	{
		ManagerReceive.OnReceiveIap(SaveLoad.LoadDataSTRING(-1, 74, string.Empty));
	}
	
	public static void SaveBind()
	{
		// Any value in slot 75 counts as bound; needBind is true only while the slot is empty.
		SaveLoad.SaveDataSTRING(-1, 75, "1");
	}
	
	public static void LoadBind()
	{
		string load = SaveLoad.LoadDataSTRING(-1, 75, string.Empty);
		MemberProfile.needBind = load.Length <= 0;
	}
	
	public static void SaveLastUpdate(string date)
	{
		// Slots 76, 77 and 78 hold raw strings. The game-const string is handed to
		// ManagerReceive.OnReceiveGameConst on load.
		SaveLoad.SaveDataSTRING(-1, 76, date);
	}
	
	public static string LoadLastUpdate()
	{
		return SaveLoad.LoadDataSTRING(-1, 76, string.Empty);
	}
	
	public static void SaveAssetDepend(string depend)
	{
		SaveLoad.SaveDataSTRING(-1, 77, depend);
	}
	
	public static string LoadAssetDepend()
	{
		return SaveLoad.LoadDataSTRING(-1, 77, string.Empty);
	}
	
	public static void SaveGameConst(string data)
	{
		SaveLoad.SaveDataSTRING(-1, 78, data);
	}

	public static void LoadGameConst()
	{
		ManagerReceive.OnReceiveGameConst(SaveLoad.LoadDataSTRING(-1, 78, string.Empty));
	}
	
	public static void SaveVIPTag(int[] tag)
	{
		// Packs the first three entries as decimal digits; for example, {1,0,2} stores 102. Each
		// entry must be 0 to 9 for the packed value to be read back unambiguously.
		int iTag = tag[0] * 100 + tag[1] * 10 + tag[2];
		SaveLoad.SaveDataINT(-1, 79, iTag);
	}
	
	public static int LoadVIPTag()
	{
		return SaveLoad.LoadDataINT(-1, 79, 0);
	}
	
	public static void SaveLastFriendInvite(int id)
	{
		// The last friend-invite and friend-message ids live in slots 80 and 81, each defaulting
		// to 0.
		SaveLoad.SaveDataINT(-1, 80, id);
	}
	
	public static int LoadLastFriendInvite()
	{
		return SaveLoad.LoadDataINT(-1, 80, 0);
	}
	
	public static void SaveLastFriendMsg(int id)
	{
		SaveLoad.SaveDataINT(-1, 81, id);
	}
	
	public static int LoadLastFriendMsg()
	{
		return SaveLoad.LoadDataINT(-1, 81, 0);
	}
	
	public static void SaveFirstInstall()
	{
		// Slot 82 holds 1 once first install is recorded; LoadFirstInstall compares it with 1.
		SaveLoad.SaveDataINT(-1, 82, 1);
	}
	
	public static bool LoadFirstInstall()
	{
		return SaveLoad.LoadDataINT(-1, 82, 0) == 1;
	}
}
