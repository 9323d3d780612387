/*
 * Drives timed item spawning. Awake registers the singleton, reads the item tables and disables
 * the component. Set_StagePop and Set_Tree fill cItemPop lists, and StartPop starts their timers
 * and enables Update. Each frame, every stage entry that passes its timer and chance goes through
 * Pop_Item, which picks an id, sorts it into a limit bucket and, if there is room, fills a request
 * that is spawned and recorded in list_limit. GameOver stops spawning, hides recorded items and
 * clears the statics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



[System.Serializable]
public class ManagerItemPop : MonoBehaviour
{
	[System.NonSerialized]
	public static ManagerItemPop self;

	public List<cItemPop> list_stage = new List<cItemPop>();	// 關卡生成管理
	public List<cItemPop> list_tree = new List<cItemPop>();		// tree生成管理
	
	public List<cItemPoplimit> list_limit = new List<cItemPoplimit>();
	public int weapon_index;	// 順序取出槍枝ID



//***********************************************
// 初始化
	[System.NonSerialized]
	public static List<string> list_GoldPop = new List<string>();
	[System.NonSerialized]				// can't serlized. so you have to reset after each time loaded
	public static Hashtable ht_item = new Hashtable();  // ? : 快取道具生成資源












	public virtual void Awake()
	{
		self = this;

		
		ITEMINFO.Read(); 	// item info data

		ITEMPOPINFO.Read();		// item pop write
		ITEMPOPLIST.Read();		// list write

		// Kept disabled so Check_StagePop runs only after StartPop.
		this.enabled = false;
	}
	
	public virtual void Update()
	{
		Check_StagePop();
	}


//@****************************************************************************
// 管理
	public virtual void Set_StagePop()
	{
		Set_Pop(1, list_stage);
	}
	
	public virtual void Set_Tree(int seed, GameObject tree)
	{
		// Maps a tree seed to its pop list id: seed 3001 uses list 1008, 3002 uses 1009.
		int type_id = seed - 3001 + 1008;
		Set_Pop(type_id, list_tree);
	}

	public virtual void Set_Pop(int id, List<cItemPop> list_pop)
	{
		ITEMPOPLIST poplist = ITEMPOPLIST.GetData(id);
		// An unknown list id leaves list_pop unchanged.
		if(poplist == null) return;

		// create graph pop unit
		for(int i=0 ;i<poplist.id_itempopinfo.Length ;i++) 
		{
			cItemPop itemPop = new cItemPop();
			itemPop.Init( ITEMPOPINFO.GetData(poplist.id_itempopinfo[i]) );
			list_pop.Add( itemPop );
		}
	}

	public virtual void StartPop()
	{
		for(int i=0; i<list_tree.Count; i++) list_tree[i].Start();
		for(int i=0; i<list_stage.Count; i++) list_stage[i].Start();
		
		this.enabled = true;
	}
	
	public virtual void Check_StagePop()
	{
		// One request is reused for every entry; Pop_Item resets id to 0 first, so an earlier
		// entry's request is never spawned twice.
		cItemCreateInfo create_info = new cItemCreateInfo();
		for(int i=0; i<list_stage.Count; i++)
		{
			ITEMPOPINFO popinfo = list_stage[i].Get_Pop();
			if(popinfo != null)
			{
				Pop_Item(popinfo, create_info);
				if(create_info.id > 0) create_info.Add();
			}
		}
	}

	/// <summary>
	/// Unlike Check_StagePop it spawns nothing; it returns the first accepted request, or null when
	/// no tree entry fires or every one is rejected.
	/// </summary>
	public virtual cItemCreateInfo GetTreePop()
	{
		for(int i=0; i<list_tree.Count; i++)
		{
			ITEMPOPINFO popinfo = list_tree[i].Get_Pop();
			if(popinfo != null)
			{
				cItemCreateInfo create_info = new cItemCreateInfo();
				Pop_Item(popinfo, create_info);
				if(create_info.id > 0) return create_info;
			}
		}
		return null;
	}
	
	public virtual void Pop_Item(ITEMPOPINFO popinfo, cItemCreateInfo create_info)
	{
		create_info.id = 0;
		// Entries wait until the enemy wave index reaches pop_wave.
		if(ManagerEnemyWave.self.wave_index < popinfo.pop_wave) return;
	
		// key 選項
		int val = popinfo.id_pop[Random.Range(0, popinfo.id_pop.Length)];
		// The thousands digit picks the category, e.g. val 2015 gives key 2.
		int key = val / 1000;
		int max = popinfo.maxon;

		// key 數量檢查
		bool child_check = false;
		int key_type = 0;
		
		// key_type chooses the limit bucket: keys 1 and 3 get one bucket per val, keys 6 and 8
		// share one per key, keys 4 and 5 only for the matching weapon category (otherwise -1,
		// skip), and key 2 or any unlisted key stays in bucket 0.
		switch(key)
		{
			// 固定數量				 (? spider)
			case 1:
				key_type = val;
				// Makes the limit count the children of spawned objects rather than the objects.
				child_check = true; // 有具回收攻能
				break;
			// 有上限				 (? coin, 雜模)
			case 2:
				break;
			case 3:
				key_type = val;
				break;
			// 武器上限 (limit: 類型/數量)
			case 4:						// 權杖
				if(PlayerAI.self.wpn_category == EM_WEAPONCATEGORY.staff) key_type = key;
				else key_type = -1;
				break;
			case 5:						// 雜草
				if(PlayerAI.self.wpn_category == EM_WEAPONCATEGORY.bow) key_type = key;
				else key_type = -1;
				break;
			case 6: key_type = key; break;	// 香菇
			case 8:						// 武器
				List<int> checklist = SAVEDATA.data.carry_wpn[ (int)(PlayerAI.self.wpn_category) ];
				// For weapons val is replaced by the item id of a randomly chosen carried weapon
				// of the player's category.
				val = ITEMINFO.GetID_UseValue( checklist[ Random.Range(0, checklist.Count) ] );
				key_type = key;
				break;
		}
		if(key_type == -1) return; // 不需要






		// id 數量檢查
		int limit_index = Check_Limit(key_type, max, child_check);
		cItemPoplimit limit_info = null;
		if(limit_index > -1) limit_info = list_limit[limit_index];
		else if(limit_index == -2)
		{
			limit_info = new cItemPoplimit();
			limit_info.key = key_type;
			list_limit.Add(limit_info);
		}

		
		if(limit_info != null)
		{
			create_info.limit = limit_info;
			create_info.id = val;
			// type holds the thousands digit that Create_Item switches on.
			create_info.type = key;
			create_info.time = popinfo.time_disappear;

			if(key == 8) // rotation 武器
			{
				// weapon_index wraps to 0 at the number of carried weapons of the current
				// category.
				weapon_index ++;
				if(weapon_index >= SAVEDATA.data.carry_wpn[ (int)(PlayerAI.self.wpn_category) ].Count) weapon_index = 0;
			}
		}
	}
	// ? : 檢查 key 類型 生成的 type 數量是否達到 max
	public virtual int Check_Limit(int key, int max, bool child_check) // 回傳檢查後可使用的key的位置  ; -1: 全依key滿了 ; -2: 找不到key
	{
		// A negative max always reports full. Otherwise the scan stops at the first bucket whose
		// key matches: it returns that bucket's index if it has room, or -1 if it is full, while
		// buckets with other keys answer 2 and are skipped. For example, with buckets [0, 1005],
		// key 1005, max 3 and three live items, the result is -1.
		if(max < 0) return -1;
		int result = 0;
		int index = -2;
		for(int i=0; i<list_limit.Count; i++)
		{
			result = list_limit[i].Check(key, max, child_check);
			if(result == 0)
			{
				index = -1;
				break;
			}
			else if(result == 1)
			{
				index = i;
				break;
			}
		}
		// With an empty list result stays 0 and index stays -2, so a new bucket is created.
		if(result == 2) index = -2;
		return index;
	}



	public virtual void GameOver()
	{
		this.enabled = false;
		for(int i=0; i<list_limit.Count; i++)
			list_limit[i].DisableAll();

		// Clearing ht_item drops the cached prefabs, so the next Get_ItemPrefab loads them again
		// from Resources.
		ht_item.Clear();
		list_GoldPop.Clear();
		self = null;
	}

	
	
//***********************************************	
	// 隨機生成某個Item資源
	public static Transform Create_Item(int id_pop, int type, float time_disappear)
	{
		Transform _tran = null;
		// Types 2–5 and 8 spawn at a random map position and type 6 spawns inside the camera view;
		// other types return null, which cItemPoplimit.Check later removes from its list.
		switch(type)
		{
			case 1:	// 創幾個金幣 
				Debug.Log("Pop Gold ? ");
				break;
			case 2:
			case 3:
			case 4:
			case 5:
			case 8:
				_tran = NormalPop(id_pop, time_disappear);	// spider pop
				break;
			case 6:
				_tran = MushroomsPop(id_pop);	// yellow mon pop
				break;
		}
		
		return _tran;
	}

	public static object Get_ItemPrefab(int id_pop)
	{
		// Lazy cache keyed by the boxed id; if Resources.Load finds nothing it stores null, so the
		// load is tried again on the next call.
		if(ht_item[id_pop] == null)
		{
			GameObject _prefab = (GameObject)Resources.Load("Prefab/item/Pop_" + id_pop, typeof(GameObject));
			ht_item[id_pop] = _prefab;
		}
		return  ht_item[id_pop];
	}
	
	public static void Init_Item(GameObject obj, int id_pop, float time_disappear)
	{
		PopItemAI itemAI = (PopItemAI)obj.GetComponent(typeof(PopItemAI));
	}
	
	public static Transform GoldPop(int id_pop, float time_disappear)
	{
		PoolInfo pool = ManagerObjPool.Get_Pool("Pop_"+id_pop);
		
		Vector3 start_pos = MapInfo.self.Get_RandomPos();
		float right_x = MapInfo.self.Get_RightBoundX(start_pos.z);
		float top_z = MapInfo.self.MapBound_RightTop.z;
		cGraphPop graph = GraphItemPop.Pop("Gold#"+id_pop, list_GoldPop, start_pos, right_x, top_z, pool);

		foreach(Transform child in graph.list_child) Init_Item(child.gameObject, id_pop, time_disappear);
		return graph.transform;
	}
	
	public static Transform MushroomsPop(int id_pop)
	{
		GameObject obj = Get_ItemPrefab(id_pop) as GameObject;
		Vector3 pos = Utility.Get_RandomPos_InCamera(3, 2, Global.TheCamera);

		GameObject _obj = (GameObject)Instantiate(obj, pos, Quaternion.identity);
		// Random whole-degree heading from 0 to 359; time_disappear is not used on this path.
		_obj.transform.eulerAngles = new Vector3(0, Random.Range(0, 360),0);

		return _obj.transform;
	}
	
	public static Transform NormalPop(int id_pop, float time_disappear)
	{
		Vector3 pos = MapInfo.self.Get_RandomPos();
		GameObject new_obj = CreateObj(id_pop, time_disappear, pos);

		return new_obj.transform;
	}

	public static GameObject CreateObj(int id_pop, float time_disappear, Vector3 pos)
	{		
		Debug.Log("*ManagerItemPop :" + id_pop);

		GameObject obj = Get_ItemPrefab(id_pop) as GameObject;

		GameObject _obj = (GameObject)Instantiate(obj, pos, Quaternion.identity);

		Init_Item(_obj, id_pop, time_disappear);

		return _obj;
	}
}
