/*
 * Keeps the player's progress in a serializable SAVEDATA, reached through its static `data`
 * instance: gold and kill balances split into normal and IAP pools, owned and equipped items,
 * weapons, seed levels, roles, missions, unlocked stages and per-map score tables. All spending
 * goes through Show_me_Iapgold and showMeIapKill, which draw from the IAP pool first and pass any
 * shortfall on to the normal pool. Beside it sit static lookup tables for missions, ranks,
 * rewards, captions and defaults, filled from text rows read through TxtReader and searched
 * linearly by id. Init must run after RANKINFO.Read, because ScoreInit sizes the score arrays by
 * the rank list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class  SAVEDATA 
{
	[System.NonSerialized] 
	public static List<C_ROLESTARPLUS> list_roleStarPlus = new List<C_ROLESTARPLUS>();	
	[System.NonSerialized] 
	public static SAVEDATA data = new SAVEDATA();	
	
	public int autofire = 1;
	public int firstbuy;
	public string version;
	public int select_role;
	public int gold_iap;
	public int gold_normal;
	public int kill_normal;
	public int kill_iap;
	/// <summary>
	/// One list of 20 scores per RANKINFO entry, set up by ScoreInit. The _a table is used while
	/// autofire is 1 and the _m table otherwise.
	/// </summary>
	public List<int>[] list_score_m;
	public List<int>[] list_score_a;
	public int mission_count = 1;
	public List<MISSIONSAVEINFO> list_mission = new List<MISSIONSAVEINFO>();
	/// <summary>
	/// Four slots indexed by EM_ITEMCATEGORY cast to int. They stay null until EquipItemInit fills
	/// them.
	/// </summary>
	public OWNITEM[] equip_item = new OWNITEM[4];
	/// <summary>
	/// Two carry lists indexed by EM_WEAPONCATEGORY. CarryWeapon creates each one lazily with two
	/// slots.
	/// </summary>
	public List<int>[] carry_wpn = new List<int>[2];
	public List<CL_WEAPONLV> list_ownwpn = new List<CL_WEAPONLV>();	
	public List<OWNITEM> list_ownitem = new List<OWNITEM>();	
	public List<CL_WEAPONLV> list_seedLv = new List<CL_WEAPONLV>();	
	public List<C_OWN> list_ownrole = new List<C_OWN>();
	public List<int> list_unlockstage = new List<int>();

	/// <summary>
	/// The new instance has only field defaults, so equip slots and score tables stay null until
	/// Init runs again.
	/// </summary>
	public static void AllReset()
	{
		data = null;
		data = new SAVEDATA();		
	}
	public static void Init()
	{
		data.EquipItemInit();
		data.ScoreInit();
	}
	
	public virtual void ScoreInit()
	{
		// RANKINFO.list must already be loaded. With a count of zero both arrays are empty, and
		// NewScore or GetHighScore would throw for any map_idx.
		int count = RANKINFO.list.Count;
		list_score_m = new List<int>[count];
		list_score_a = new List<int>[count];
		
		for(int i=0 ; i<count ; i++)
		{
			// Wrapping new int[20] gives a list of 20 zeros, so a fresh table reports a high score
			// of 0 at index 0.
			list_score_m[i] = new List<int>(new int[20]);
			list_score_a[i] = new List<int>(new int[20]);
		}
	}

	public virtual void Show_me_gold(int gold)
	{
		gold_normal += gold;
	}
	/// <summary>
	/// A negative amount spends IAP gold first. Example: gold_iap 30 and gold -50 leave gold_iap at
	/// -20; that -20 is taken from gold_normal and gold_iap is set to 0. Callers such as
	/// UnLockStage compare against AllGold before spending.
	/// </summary>
	public virtual void Show_me_Iapgold(int gold)
	{
		gold_iap += gold;
		if(gold_iap  < 0)
		{
			Show_me_gold(gold_iap);
			gold_iap = 0;
		}		
	}
	public virtual int AllGold()
	{
		return gold_normal+gold_iap;	
	}

	public static void showMeKill(int count)
	{
		data.kill_normal += count;;
	}
	/// <summary>
	/// Same two-pool rule as Show_me_Iapgold, applied to kills. IAP kills are consumed first and
	/// the remainder comes out of kill_normal.
	/// </summary>
	public static void showMeIapKill(int count)
	{
		data.kill_iap += count;
		if(data.kill_iap < 0)
		{
			showMeKill(data.kill_iap);
			data.kill_iap = 0;
		}
	}
	public static int getKill()
	{
		return data.kill_normal+data.kill_iap;
	}	

	// equip_itme	
	public virtual void EquipItemInit()
	{
		for(int i = 0 ; i < equip_item.Length ; i++)
			equip_item[i] = new OWNITEM();
		
		// Slot 3 starts holding item id 1000 with count 0.
		equip_item[3].id = 1000;
	}
	/// <summary>
	/// Any nonzero count counts as owned, including -1, which BuyItem uses for an unlimited item.
	/// </summary>
	public virtual bool CheckOwnItem(int item_id)
	{
		foreach(OWNITEM item in list_ownitem)
		{
			if(item_id == item.id)
			{
				if(item.count > 0 || item.count < 0)
					return true;
				else
					return false;
			}
		}
		return false;
	}	
	/// <summary>
	/// Rejects unlimited items and purchases that would push the count past 999 (owned 995 plus 5
	/// gives 1000, which fails). Items not yet owned only face the gold check against both pools
	/// combined.
	/// </summary>
	public virtual bool CheckBuyItem(int item_id , int buy_count , int buy_gold)
	{
		OWNITEM owned_item = GetOwnItem(item_id);
		if(owned_item != null)
		{
			if(owned_item.count<0)
			return false;
		
			if(buy_count+owned_item.count  > 999)
				return false;
		}	
		
		if(buy_gold > AllGold())
			return false;
		else
			return true;
	}
	public virtual void UnLoadItem(EM_ITEMCATEGORY category)
	{
		equip_item[(int)category].id = 0;
		equip_item[(int)category].count = 0;		
	}
	/// <summary>
	/// Returns 0 if the item is not owned, 2 if the slot's count changed and 1 otherwise. A
	/// max_carry of 0 is replaced by the shop entry's limit when one exists. Equipped count is
	/// min(max_carry, owned), e.g. carry 5 and own 12 gives 5. When the slot held a different id,
	/// prev_count stays 0, so any nonzero count returns 2.
	/// </summary>
	public virtual int EquipItem(EM_ITEMCATEGORY category , int item_id , int max_carry)
	{
		OWNITEM item = GetOwnItem(item_id);
		if(item == null)
			return 0;//no owen
		
		if(max_carry == 0)
		{
			SHOPITEMINFO sinfo = SHOPITEMINFO.GetData(category , item_id);
			if(sinfo != null)
				max_carry = sinfo.max_carry;
		}
		
		int prev_count = 0;
		if(equip_item[(int)category].id == item.id  )
			prev_count = equip_item[(int)category].count;
		
		equip_item[(int)category].id = item.id;
		equip_item[(int)category].count = Mathf.Min(max_carry , item.count);
		equip_item[(int)category].max_carry = max_carry;
		
		if(prev_count != equip_item[(int)category].count)
			return 2;//change
		else
			return 1;//sus		
	}
	/// <summary>
	/// Re-runs EquipItem on all four slots with their stored id and max_carry, so equipped counts
	/// follow the owned counts after purchases or use.
	/// </summary>
	public virtual void ReEquipItem()
	{
		for(int i = 0 ; i < 4 ; i++)
			EquipItem((EM_ITEMCATEGORY)i , equip_item[i].id , equip_item[i].max_carry);
	}
	/// <summary>
	/// Creates the owned entry on first purchase. A count of -1 marks the item unlimited; otherwise
	/// counts add and are capped at 999. A positive price is charged IAP-first. Returns the
	/// resulting count.
	/// </summary>
	public virtual int BuyItem(int item_id , int count , int price )
	{		
		OWNITEM item = GetOwnItem(item_id);
		if(item == null)
		{
			item = new OWNITEM();	
			item.id = item_id;
			list_ownitem.Add(item);
			// Integer division makes this true for ids 3000 to 3999. Those items also get a seed
			// level entry starting at 0.
			if(item_id/1000 == 3)//weapon seed
			{
				CL_WEAPONLV pLv = new CL_WEAPONLV();
				pLv.id = item_id;
				pLv.lv = 0;
				list_seedLv.Add(pLv);
			}			
		}
		
		if(count == -1)
			item.count = -1;//inf
		else
		{
			item.count += count;
			item.count = Mathf.Min(item.count , 999);
		}
		
		if(price > 0)	
			Show_me_Iapgold(-price);
		return item.count;
	}
	public virtual OWNITEM GetOwnItem(int item_id)
	{
		foreach(OWNITEM item in list_ownitem)
		{
			if(item_id == item.id)
			{
				return item;
			}
		}
		return null;
	}
	/// <summary>
	/// Only positive counts are reduced, so unlimited (-1) and empty items are left unchanged. No
	/// lower bound is applied.
	/// </summary>
	public virtual void UseItem(int item_id , int count)
	{
		OWNITEM item = GetOwnItem(item_id);
		if(item != null  && item.count > 0)
			item.count = item.count - count;
	}		
	// seed
	public virtual CL_WEAPONLV GetSeedLv(int id)
	{
		for(int i = 0 ; i < list_seedLv.Count ; i++)
		{
			if(list_seedLv[i].id ==  id)
				return list_seedLv[i];
		}
		return null;
	}
	/// <summary>
	/// Returns null and charges nothing if no seed entry exists. Otherwise it always calls
	/// Show_me_Iapgold with -price, with no sign check like BuyWeapon's.
	/// </summary>
	public virtual CL_WEAPONLV UpSeed(int id , int price)
	{
		CL_WEAPONLV pLv = GetSeedLv(id);
		if(pLv != null)
		{
			pLv.lv += 1;
			Show_me_Iapgold( - price);
			return pLv;
		}			
		return null;
	}
	
	// weapon 
	public virtual void BuyWeapon(int id , int price)
	{
		CL_WEAPONLV pSave = new CL_WEAPONLV();
		pSave.id = id;
		pSave.lv = 0;
		list_ownwpn.Add(pSave);
		
		if(price > 0)	
			Show_me_Iapgold(-price);
	}
	public virtual void CarryWeapon(EM_WEAPONCATEGORY category , int id , int index)
	{
		// The two-slot list is created before the index check, so even a rejected call leaves the
		// category's list existing.
		if(carry_wpn[(int)category] == null)
			carry_wpn[(int)category] = new List<int>(new int[2]);
		
		if(index >= 2)
		{
			Debug.LogWarning("*Carry Weapon Warning - index "+index+" overflow");
			return;
		}
		
		carry_wpn[(int)category][index] = id;
	}
	public virtual bool HasWeapon(int id)
	{
		for(int i = 0 ; i < list_ownwpn.Count ; i++)
		{
			if(list_ownwpn[i].id == id )
				return true;			
		}
		return false;
	}
	public virtual CL_WEAPONLV getWeapon(int id)
	{
		for(int i = 0 ; i < list_ownwpn.Count ; i++)
		{
			if(list_ownwpn[i].id == id )
				return list_ownwpn[i];			
		}
		return null;
	}
	public virtual int getWpnLv(int id)
	{
		for(int i = 0 ; i < list_ownwpn.Count ; i++)
		{
			if(list_ownwpn[i].id == id )
				return list_ownwpn[i].lv;
		}
		return 0;
	}
	public virtual void upWpn(int id , int price)
	{
		CL_WEAPONLV lv = getWeapon(id);
		if(lv != null)
		{
			lv.lv += 1;
			if(price > 0)
				Show_me_Iapgold(-price);
		}
	}
	/// <summary>
	/// A category whose list was never created reports nothing carried. A created list starts with
	/// both slots 0.
	/// </summary>
	public virtual bool IsCarry(EM_WEAPONCATEGORY category , int id)
	{
		if(carry_wpn[(int)category] == null)
			return false;
		
		for(int index = 0 ; index < 2 ; index++)
		{
			if(carry_wpn[(int)category][index] == id)
				return true;
		}
		return false;
	}

	// role
	public virtual int HasRole(int id)
	{
		for(int i = 0 ; i < list_ownrole.Count ; i++)
		{
			if(list_ownrole[i].id == id && list_ownrole[i].count != 0)
				return list_ownrole[i].count;
		}
		return 0;
	}	
	/// <summary>
	/// A count of -1 sets the existing entry to unlimited. Any other count is added to it. An
	/// unknown id gets a new entry with this count.
	/// </summary>
	public virtual void UnLockRole(int id , int count)
	{
		for(int i = 0 ; i < list_ownrole.Count ; i++)
		{
			if(list_ownrole[i].id == id )
			{
				if(count == -1)
					list_ownrole[i].count = count;
				else
					list_ownrole[i].count += count;
				return;
			}
		}		
		
		C_OWN  role = new C_OWN();
		role.id = id;
		role.count = count;
		list_ownrole.Add(role);
	}
	/// <summary>
	/// True when the given id list is a different length from the owned-role list, or when any id
	/// in it has count 0 or no entry. Matched ids are removed, so i stays 0 and the loop always
	/// checks the head. Example: {1,2} with role 2 at count 0 gives true.
	/// </summary>
	public static bool HasNewRole(List<int> list)
	{
		if(list.Count != data.list_ownrole.Count)
			return true;

		List<int> list_role = new List<int>(list);
		int i = 0;
		while(i < list_role.Count)
		{
			if(data.HasRole(list_role[i]) != 0)
				list_role.RemoveAt(i);
			else
				return true;//role new
		}
		return false;
	}
	/// <summary>
	/// Only the selected role is consumed. A positive count drops by one and is floored at 0;
	/// unlimited (-1) and 0 stay as they are.
	/// </summary>
	public static void UseRole()//now only use one
	{
		for(int i = 0 ; i < data.list_ownrole.Count ; i++)
		{
			if(data.list_ownrole[i].id == data.select_role)
			{
				if(data.list_ownrole[i].count > 0)
				{
					data.list_ownrole[i].count -= 1; 		
					data.list_ownrole[i].count = Mathf.Max(data.list_ownrole[i].count , 0);
				}
				break;
			}
		}
	}

	//mission
	public virtual int GetMissionIndex(int id)
	{
		for(int i = 0 ; i < list_mission.Count ; i++)
		{
			if(list_mission[i].id_mission == id)
				return i;
		}
		
		Debug.LogWarning("*SAVEDATA Get Mission index warning - no mission "+id);
		return -1;
	}	
	public virtual MISSIONSAVEINFO GetMission(int id)
	{
		for(int i = 0 ; i < list_mission.Count ; i++)
		{
			if(list_mission[i].id_mission == id)
				return list_mission[i];
		}
		
		Debug.LogWarning("*SAVEDATA Get Mission warning - no mission "+id);
		return null;
	}

	// unlock stage
	public static bool HasStage(int id_stage)
	{
		for(int i = 0 ; i < data.list_unlockstage.Count ; i++)
		{
			if(data.list_unlockstage[i] == id_stage)
				return true;
		}
		return false;
	}
	public static void CheckStageStatus(int[] consumeType , int[] consume , int id_stage)
	{
	}
	/// <summary>
	/// Two passes. The first checks each requirement (type 1 kills, type 2 gold) against the
	/// current totals and spends nothing if any fails. The second deducts through the IAP-first
	/// helpers, re-checking each entry against the balance left by earlier deductions, then records
	/// the stage. Other type values are ignored.
	/// </summary>
	public static void UnLockStage(int[] consumeType , int[] consume , int id_stage)	
	{	
		for(int i = 0 ; i < consumeType.Length ; i++)
		{
			if((consumeType[i] == 1 && getKill() < consume[i]) || (consumeType[i] == 2 && SAVEDATA.data.AllGold() < consume[i]))
			{
				Debug.Log("*unlockstage warning : not enough resource");
				return;
			}
		}
		for(int i = 0 ; i < consumeType.Length ; i++)
		{
			int type = consumeType[i];
			//kill
			if(type == 1)
			{
				if(getKill() >= consume[i])
					showMeIapKill(-consume[i]);
				else
				{
					Debug.Log("*unlockstage warning : not enough kill");
					return;
				}
			}
			else if(type == 2)
			{
				if(SAVEDATA.data.AllGold() >= consume[i])
					data.Show_me_Iapgold(-consume[i]);
				else
				{
					Debug.Log("*unlockstage warning : not enough money");
					return;
				}
			}
		}
		data.list_unlockstage.Add(id_stage);
	}
	// score
	public virtual void NewScore(int map_idx , int score)
	{
		if(autofire == 1) 
			MyMath.Insert_Big(list_score_a[map_idx] , score);
		else
			MyMath.Insert_Big(list_score_m[map_idx] , score);
	}	
	/// <summary>
	/// Reads index 0 of the table for the current autofire mode.
	/// </summary>
	public virtual int GetHighScore(int map_idx)
	{
		if(autofire == 1)
			return list_score_a[map_idx][0];	//highscore		
		else
			return list_score_m[map_idx][0];			
	}

	//star
	public static bool IsStarGet(int role , int map)
	{
		for(int i = 0 ; i < list_roleStarPlus.Count ; i++)
		{
			if(list_roleStarPlus[i].id_role == role)
			{
				for(int k = 0 ; k < list_roleStarPlus[i].list_map.Count ; k++)
				{
					if(list_roleStarPlus[i].list_map[k] == map)
						return true;
				}
				return false;
			}		
		}
		return false;
	}
	public static C_ROLESTARPLUS GetRoleStarPlus(int role)
	{
		for(int i = 0 ; i < list_roleStarPlus.Count ; i++)
		{
			if(list_roleStarPlus[i].id_role == role)
				return list_roleStarPlus[i];			
		}
		return null;
	}
	/// <summary>
	/// Creates the role's entry if needed and appends every map id without filtering duplicates.
	/// bSave writes the star data through GameSaveLoad.SaveMapStar.
	/// </summary>
	public static void SetStar(int role , int[] map , bool bSave)
	{
		C_ROLESTARPLUS role_star = GetRoleStarPlus(role);
		if(role_star == null)
		{
			role_star = new C_ROLESTARPLUS();
			role_star.id_role = role;
			list_roleStarPlus.Add(role_star);
		}

		for(int i = 0 ; i < map.Length ; i++)
			role_star.list_map.Add(map[i]);

		if(bSave)
			GameSaveLoad.SaveMapStar();
	}		
}

[System.Serializable] 
public class GAMETIMEINFO
{
	[System.NonSerialized] 
	public static GAMETIMEINFO info = new GAMETIMEINFO();	
	
	public System.DateTime FirstOpen;
	public System.DateTime PreOpen;
	public System.DateTime PreClose;
	public int daily;
	public int total;	

	/// <summary>
	/// The same seconds are added to both the daily and the total counters.
	/// </summary>
	public static void SetGameTime(int second)
	{
		info.daily += second;
		info.total += second;
	}		
}
[System.Serializable] 
public class DEFAULTDATA
{
	[System.NonSerialized] 
	public static DEFAULTDATA info;
	
	public int role;
	public OWNITEM[] own_item;
	public List<int>[] own_wpn = new List<int>[2];
	public int kill;
	public int gold;
	public int soundheap_gold;
	public int soundheap_kill;
	public OWNITEM[] equip_item = new OWNITEM[4];
	public int invincible;
	
	/// <summary>
	/// Runs once, since a non-null info returns early. row starts at 1 and steps by 2, so only rows
	/// 1, 3, 5 and onward are parsed. In order: role, weapon pairs "a;b,c;d", owned items
	/// "id;count", kills, gold, two comma-separated values, up to four equipped "id;count" entries,
	/// and invincible.
	/// </summary>
	public static void Read()
	{
		if(info != null)
			return;
		
		info = new DEFAULTDATA();
		
		string[] text = TxtReader.Read("GameText/common/" , "DefaultData" , (TxtReader.ReaderType)MyGameSetting.Read_Type);
		int row = 1;
		info.role = int.Parse(text[row]);
		row += 2;
		// ","[0] is the char ',', so Split splits on a comma.
		string[] items = text[row].Split(","[0]);			
		for(int i = 0;i<items.Length;i++)
		{	
			string[] field = items[i].Split(";"[0]);
			// Each comma group fills one own_wpn list with its two numbers, e.g. "4;7" gives {4,
			// 7}.
			info.own_wpn[i] = new List<int>();
			info.own_wpn[i].Add(int.Parse(field[0]));
			info.own_wpn[i].Add(int.Parse(field[1]));
		}
		row += 2;
		items = text[row].Split(","[0]);
		info.own_item = new OWNITEM[items.Length];
		for(int i = 0;i<items.Length;i++)
		{	
			string[] field = items[i].Split(";"[0]);
			info.own_item[i] = new OWNITEM();
			info.own_item[i].id = int.Parse(field[0]);
			info.own_item[i].count = int.Parse(field[1]);
		}			
		
		row += 2;
		info.kill = int.Parse(text[row]);
		row += 2;
		info.gold = int.Parse(text[row]);		
		row += 2;
		string[] sound_heap = text[row].Split(","[0]);
		info.soundheap_gold = int.Parse(sound_heap[0]);		
		info.soundheap_kill = int.Parse(sound_heap[1]);
		row += 2;
		items = text[row].Split(","[0]);
		// Each slot is created before the length check, so with fewer than four entries every slot
		// is still non-null, and the unlisted ones have id and count 0.
		for(int i = 0;i<info.equip_item.Length ; i++)
		{	
			info.equip_item[i] = new OWNITEM();
			if(i >= items.Length)
				break;			
			
			string[] field = items[i].Split(";"[0]);
			info.equip_item[i].id = int.Parse(field[0]);
			info.equip_item[i].count = int.Parse(field[1]);
		}					
		row += 2;
		info.invincible = int.Parse(text[row]);
	}	
}

// caption
[System.Serializable] 
public class CAPTIONINFO
{
	public int id;
	public string text;
	
	/// <summary>
	/// Rows have the form "id|text" and reading stops at the first row of one character or less.
	/// Results are appended to the caller's list with no read-once guard, so repeated calls add
	/// duplicates.
	/// </summary>
	public static void Read( string path , List<CAPTIONINFO> list)
	{
		string[] text = TxtReader.Read( string.Empty ,path , "#" , (TxtReader.ReaderType)MyGameSetting.Read_Type);
		for(int i = 0 ; i < text.Length ; i++)
		{			
			if(text[i].Length <= 1) return;
			
			CAPTIONINFO cinfo = new CAPTIONINFO();
			
			string[] field = text[i].Split("|"[0]);
			cinfo.id = int.Parse(field[0]);			
			cinfo.text = field[1];
			
			list.Add(cinfo);
		}
	}
	public static CAPTIONINFO GetData(int id , List<CAPTIONINFO> list)
	{
		for(int i = 0 ; i < list.Count ; i++)
		{
			if(list[i].id == id)
				return list[i];
		}
		Debug.LogWarning("*CAPTIONINFO GetData warning : "+id + " doesn't exist");
		return null;
	}			
}

[System.Serializable] 
public class CAPTIONDETAIL
{
	public int id;
	public string name;
	public string price;
	public string caption;
	public string loadown;
	
	public virtual void Init(int id , string text)
	{
		this.id = id;
		// Fields split on '$' map in order to name, price, loadown and caption. Note that caption
		// is the fourth field, not the third.
		string[] f = text.Split("$"[0]);
		name = f[0];
		price = f[1];
		loadown = f[2];
		caption = f[3];		
	}
	public static CAPTIONDETAIL GetData(int id , List<CAPTIONDETAIL> list)
	{
		for(int i = 0 ; i < list.Count ; i++)
		{
			if(list[i].id == id)
				return list[i];
		}	
		Debug.LogWarning("*CAPTIONDETAIL GetData warning : "+id + " doesn't exist");
		return null;
	}			
}

[System.Serializable] 
public class MISSIONSAVEINFO
{
	public int id_mission;
	public int complete_count;	
	public int go;
	
	/// <summary>
	/// Zeroes both counters for the given mission id.
	/// </summary>
	public virtual void Reset(int id)
	{
		id_mission = id;
		complete_count = 0;
		go = 0;
	}
}
[System.Serializable] 
public class MISSIONINFO
{
	[System.NonSerialized] 
	public static List<MISSIONINFO>[] list = new List<MISSIONINFO>[4];
	[System.NonSerialized] 
	public static MISSIONINFO choose_mission = new MISSIONINFO();

	public int id_mission;
	public int type;
	public int id_map;
	public int id_pop;
	public bool reply;
	public int[] term;
	public int[] term_count;	
	[System.NonSerialized] 
	public static bool bRead;
	
	/// <summary>
	/// Rows are "id,type,map,pop,reply,terms" with terms as "t#c;t#c". Parsing stops at the first
	/// empty row. Init then picks list[0][0], so the data must contain at least one type-0 mission.
	/// bRead stops a second parse.
	/// </summary>
	public static void Read()
	{
		if(bRead)
			return;
		
		string[] text = TxtReader.Read( "GameText/common/" ,"TotalStage" , (TxtReader.ReaderType)MyGameSetting.Read_Type);
		string[] field = null;
		for(int i = 0 ; i < text.Length ; i++)
		{
			if(text[i].Length <= 0)
				break;
			field = text[i].Split(','); 
			MISSIONINFO info = new MISSIONINFO();
			int k = 0;		
			info.id_mission = int.Parse(field[ k++ ] );
			info.type 		= int.Parse(field[ k++ ] );
			info.id_map 	= int.Parse(field[ k++ ] );
			info.id_pop 	= int.Parse(field[ k++ ] );
			info.reply 	= int.Parse(field[ k++ ] )==1?true:false;
			
			string[] term = field[ k++ ].Split(";"[0]);
			info.term = new int[term.Length];
			info.term_count = new int[term.Length];
			for(int k2 = 0 ; k2 < term.Length ; k2++)
			{
				string[] term_field = term[k2].Split("#"[0]);
				info.term[k2] = int.Parse(term_field[0]);
				// A term of 0 ends the parse, leaving its count and every later slot at 0.
				if(info.term[k2] == 0) break;
				info.term_count[k2] = int.Parse(term_field[1]);
			}				
			
			if(list[info.type] == null)
				list[info.type] = new List<MISSIONINFO>();
			
			list[info.type].Add(info);
		}		
		
		Init();
		
		bRead = true;
	}	
	public static MISSIONINFO GetData(int id)
	{
		for(int k = 0 ; k < list.Length ; k++)
		{
			if(list[k] == null)
				continue;
			
			for(int i = 0 ; i < list[k].Count ; i++)
			{
				if(list[k][i].id_mission == id)
					return list[k][i];
			}		
		}
		
		Debug.LogWarning("*MISSIONINFO GetData warning : "+id + " doesn't exist");
		return null;
	}
	/// <summary>
	/// An unknown id stores null in choose_mission, replacing the previous choice.
	/// </summary>
	public static void SetChoose(int id)
	{
		choose_mission = GetData(id);
	}
	public static void Init()
	{
		choose_mission = list[0][0];
	}
}

[System.Serializable] 
public class RANKINFO
{	
	public int id;	
	public int mat;	
	public int pic;	
	[System.NonSerialized] 
	public static List<RANKINFO> list = new List<RANKINFO>();
	public static void Read()
	{
		// The guard is a non-empty list. Rows are "id,mat,pic", and reading returns at the first
		// empty row.
		if( list.Count > 0) return;
		
		string[] text = TxtReader.Read( "GameText/common/" ,"RankData" , (TxtReader.ReaderType)MyGameSetting.Read_Type);
		for(int i = 0 ; i < text.Length ; i++)
		{
			if(text[i].Length <= 0) return;
			string[] field = text[i].Split(',');
			RANKINFO info = new RANKINFO();
			int k = 0;		
			info.id 		= int.Parse(field[ k++ ] );
			info.mat		= int.Parse(field[ k++ ] );
			info.pic 		= int.Parse(field[ k++ ] );

			list.Add(info);
		}
	}	
	public static RANKINFO GetData(int id)
	{
		for(int i = 0 ; i < list.Count ; i++)
		{
			if(list[i].id == id)
				return list[i];
		}
		Debug.LogWarning("*RANKINFO GetData warning : "+id + " doesn't exist");
		return null;
	}		
	
	/// <summary>
	/// Returns the list position, which is the slot order ScoreInit uses for the score tables.
	/// Returns -1 when the id is missing.
	/// </summary>
	public static int GetIdx(int id)
	{
		for(int i = 0 ; i < list.Count ; i++)
		{
			if(list[i].id == id)
				return i;
		}
		Debug.LogWarning("*RANKINFO GetData warning : "+id + " doesn't exist");
		return -1;		
	}
}

[System.Serializable] 
public class C_REWARDINFO
{	
	[System.NonSerialized] 
	public static List<C_REWARDINFO> list = new List<C_REWARDINFO>();
	public int id;	
	public int mat;	
	public int pic;
	public EM_REWARDTYPE type;
	[System.NonSerialized] 
	public static bool bRead;	
	/// <summary>
	/// Rows are "id,mat,pic,type" with type cast to EM_REWARDTYPE. Reading stops at the first empty
	/// row.
	/// </summary>
	public static void Read()
	{
		if(bRead)
			return;
		
		string[] text = TxtReader.Read( "GameText/common/" ,"Reward" , (TxtReader.ReaderType)MyGameSetting.Read_Type);
		for(int i = 0 ; i < text.Length ; i++)
		{
			if(text[i].Length <= 0) break;
			
			string[] field = text[i].Split(',');
			C_REWARDINFO info = new C_REWARDINFO();
			int k = 0;		
			
			info.id 		= int.Parse(field[ k++ ] );//id,mat,pic,type
			info.mat		= int.Parse(field[ k++ ] );			
			info.pic 		= int.Parse(field[ k++ ] );	
			info.type		= (EM_REWARDTYPE)int.Parse(field[ k++ ] );
			
			list.Add(info);
		}
		bRead = true;		
	}	
	public static C_REWARDINFO GetData(int id)
	{
		for(int i = 0 ; i < list.Count ; i++)
		{
			if(list[i].id == id)
				return list[i];
		}
		Debug.LogWarning("*C_REWARDINFO GetData warning : "+id + " doesn't exist");
		return null;
	}		
}
[System.Serializable] 
public class GameOption
{
	[System.NonSerialized] 
	public static bool showStory = true;	
	[System.NonSerialized] 
	public static bool highQuality;		
}

[System.Serializable] 
public class  Global : MonoBehaviour
{
	[System.NonSerialized] 
	public static string LocalPath = "En/";

	[System.NonSerialized] 
	public static string sVersion = "Ver 1.0";
	
	[System.NonSerialized] 
	public static Camera TheCamera;	
	
	[System.NonSerialized] 
	public static bool bLite;
}
