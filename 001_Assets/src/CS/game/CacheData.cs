/*
 * Keeps game-wide session state in static fields and runs the timed rules built on it: a
 * once-per-day award check, once-per-day sending and asking of strength to friends, and strength
 * recovery over time. Spending strength that drops it below the maximum stamps a UTC+8 time;
 * InitialSR credits the time passed since that stamp, and StartSR then drives a repeating
 * countdown that restores one point per period. Purchases are counted in
 * CacheCommodityPurchase.cache until GetCachePurchaseForServer turns them into arrays and empties
 * the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CacheCommodityPurchase
{
	public int id;
	public int type;
	public int count;

	[System.NonSerialized]
	public static List<CacheCommodityPurchase> cache = new List<CacheCommodityPurchase>();
	/// <summary>
	/// Looks up the (id, type) pair by linear search; a repeat adds one to its count instead of
	/// adding a new entry.
	/// </summary>
	public static void Add(int id, int type)
	{
		int i = 0;
		for ( ; i < cache.Count; i++)
		{
			if (cache[i].id == id && cache[i].type == type)
			{
				cache[i].count += 1;
				return;
			}
		}

		CacheCommodityPurchase ccp = new CacheCommodityPurchase();
		ccp.id = id;
		ccp.type = type;
		ccp.count = 1;
		cache.Add(ccp);
	}
}

[System.Serializable]
public class CacheData : MonoBehaviour
{
	[System.NonSerialized]
	public static List<NotificationInfo> lobbyNotification = new List<NotificationInfo>();
	[System.NonSerialized]
	public static List<int> sendStrengthFriend = new List<int>();
	[System.NonSerialized]
	public static List<int> askStrengthFriend = new List<int>();
	[System.NonSerialized]
	public static int missionActive = -1;
	[System.NonSerialized]
	public static TableStageSetting missionSetting = new TableStageSetting();
	[System.NonSerialized]
	public static List<int> eventUpdate = new List<int>();
	[System.NonSerialized]
	public static string dailyAwardGetTime = string.Empty;
	[System.NonSerialized]
	public static bool isAdvanceStage = false;
	[System.NonSerialized]
	public static bool isMission = false;

	/// <summary>
	/// The first call only stamps today and returns false. After that it returns true, and stamps
	/// again, once the stored day is at least one calendar day behind today. Both sides are
	/// truncated to the date, so 23:59 followed by 00:01 counts as one day.
	/// </summary>
	public static bool NeedCheckDailyAward()
	{
		if (dailyAwardGetTime.Length == 0)
		{
			dailyAwardGetTime = System.DateTime.Now.ToString("yyyy/MM/dd");
			return false;
		}

		System.DateTime now = System.Convert.ToDateTime(System.DateTime.Now.ToString("yyyy/MM/dd"));
		System.DateTime dt = System.Convert.ToDateTime(dailyAwardGetTime);
		if ((now - dt).Days >= 1)
		{
			dailyAwardGetTime = System.DateTime.Now.ToString("yyyy/MM/dd");
			return true;
		}

		return false;
	}

	public static System.Collections.Hashtable GetEventUpdateSendData()
	{
		System.Collections.Hashtable send = new System.Collections.Hashtable();
		send.Add("token", MemberProfile.token);

		return send;
	}

	[System.NonSerialized]
	public static string sendStrengthTime;
	[System.NonSerialized]
	public static string askStrengthTime;

	/// <summary>
	/// Only the date under "time" goes into the saved JSON. The friend IDs are kept in memory only.
	/// </summary>
	public static void SetSendStrength(List<int> listFID)
	{
		sendStrengthTime = System.DateTime.Now.ToString("yyyy/MM/dd");
		sendStrengthFriend.AddRange(listFID);

		System.Collections.Hashtable cache = new System.Collections.Hashtable();
		cache.Add("time", sendStrengthTime);
		cache.Add("xxx", new int[1]);
		string json = LitJson.JsonMapper.ToJson(cache);
		GameSaveLoad.SaveSendStrength(json);
	}

	public static void SetAskStrength(List<int> listFID)
	{
		askStrengthTime = System.DateTime.Now.ToString("yyyy/MM/dd");
		askStrengthFriend.AddRange(listFID);

		System.Collections.Hashtable cache = new System.Collections.Hashtable();
		cache.Add("time", askStrengthTime);
		cache.Add("xxx", new int[1]);
		string json = LitJson.JsonMapper.ToJson(cache);
		GameSaveLoad.SaveAskStrength(json);
	}

	/// <summary>
	/// A missing or empty stamp means nothing has been sent yet, so sending is allowed.
	/// </summary>
	public static bool CanSendStrength()
	{
		if (sendStrengthTime == null || sendStrengthTime.Length <= 0) 
		{
			return true;
		}

		System.DateTime now = System.Convert.ToDateTime(System.DateTime.Now.ToString("yyyy/MM/dd"));
		System.DateTime dt = System.Convert.ToDateTime(sendStrengthTime);
		return (now - dt).Days >= 1;
	}

	public static bool CanAskStrength()
	{
		if (askStrengthTime == null || askStrengthTime.Length <= 0) 
		{
			return true;
		}

		System.DateTime now = System.Convert.ToDateTime(System.DateTime.Now.ToString("yyyy/MM/dd"));
		System.DateTime dt = System.Convert.ToDateTime(askStrengthTime);
		return (now - dt).Days >= 1;
	}

	public static void InitRandomHundred()
	{
		if (MyRandom.GetInstance("RandomHundred") == null) 
			randomHundred = MyRandom.Create("RandomHundred", 0, 100, 10000);
	}

	[System.NonSerialized]
	public static MyRandom randomHundred;

	[System.NonSerialized]
	public static string costStrengthTime;

	/// <summary>
	/// Strength is read after the cost. The countdown starts only when the cost takes strength from
	/// at or above the maximum to below it. If strength was already below the maximum, recovery is
	/// taken to be running and the stamp is left alone.
	/// </summary>
	public static void CostStrength(int amount)
	{
		if (MemberProfile.CostStrength(amount))
		{
			if (MemberProfile.strength >= MemberProfile.strengthMax)
				return;
			if (MemberProfile.strength + amount < MemberProfile.strengthMax)
				return;

			// UTC+8 is used here and in GetSRPassTime, so the elapsed time does not depend on the
			// device's time zone.
			costStrengthTime = System.DateTime.UtcNow.AddHours(8).ToString("yyyy/MM/dd HH:mm:ss");
			GameSaveLoad.SaveCostStrengthTime();
			StartSR(0);
		}
	}

	/// <summary>
	/// Credits whole periods passed while away and starts the countdown with the remainder already
	/// used. Example: with a period of 300 and 750 seconds passed, 2 points are recovered, the
	/// remainder is 150, and the next point comes after 150 seconds.
	/// </summary>
	public static void InitialSR()
	{
		int passTime = GetSRPassTime();
		int recoverTime = passTime / GameConst.recoverTimeForStg;
		if (MemberProfile.RecoverStrength(recoverTime))
			StartSR(passTime % GameConst.recoverTimeForStg);
	}

	public static int GetSRPassTime()
	{
		// A stamp of three characters or fewer counts as none, so there is nothing to recover.
		if (costStrengthTime.Length <= 3)
			return 0;

		System.DateTime now = System.DateTime.UtcNow.AddHours(8);
		System.DateTime st = System.Convert.ToDateTime(costStrengthTime);
		return UnityBuiltins.parseInt((now - st).TotalSeconds);
	}

	[System.NonSerialized]
	public static GameObject goSRRemainTimeListener;	
	[System.NonSerialized]
	public static GameObject goSRListener;
	[System.NonSerialized]
	public static CalculateCountDown srCCD;

	//SR: strength recover
	public static void StartSR(float firstcd)
	{
		// The countdown is created and its handlers registered only once. Later calls just restart
		// it.
		if (srCCD == null)
		{
			srCCD = CalculateCountDown.Get("MemberStrength", true, true, true, null, string.Empty);	
			srCCD.SetTiming(1.0f);
			srCCD.AddEvent(OnSR);
			srCCD.AddTimingEvent(OnSRRemainTime);
		}

		// The first duration is shortened by firstcd, and the full period is passed for the
		// periods after it.
		srCCD.StartCountDown(GameConst.recoverTimeForStg - firstcd, GameConst.recoverTimeForStg);
	}

	public static void OnSRRemainTime(float remain)
	{
		if (goSRRemainTimeListener)
			goSRRemainTimeListener.SendMessage("OnSRRemainTime", remain, SendMessageOptions.DontRequireReceiver);
	}

	public static void OnSR(CalculateCountDown ccd)
	{
		// The countdown is disabled once RecoverStrength(1) reports false, which stops further
		// ticks.
		srCCD.enabled = MemberProfile.RecoverStrength(1);

		// DontRequireReceiver means a listener without an OnSR handler is skipped without an
		// error.
		if (goSRListener)
			goSRListener.SendMessage("OnSR", null, SendMessageOptions.DontRequireReceiver);
	}

	public static void SetCacheCommodityPurchase(int id, int type)
	{
		CacheCommodityPurchase.Add(id, type);
	}

	public static System.Collections.Hashtable GetStageChallengeForServer()
	{
		System.Collections.Hashtable send = new System.Collections.Hashtable();
		send.Add("stage", ComponentStageInfo.activeID);
		send.Add("character", MemberProfile.useCharacter);
		send.Add("weapon", MyCharacterInfo.current.equipWeapon);

		return send;
	}

	/// <summary>
	/// Returns null when nothing is cached. Otherwise it builds parallel arrays and clears the
	/// cache, so each purchase is handed out once. Example: Add(5,1) twice and Add(7,2) give id
	/// [5,7], type [1,2], count [2,1].
	/// </summary>
	public static System.Collections.Hashtable GetCachePurchaseForServer()
	{
		if (CacheCommodityPurchase.cache.Count <= 0)
		{
			Debug.Log("*GetCachePurchaseForServer no cachePurchase");
			return null;
		}

		System.Collections.Hashtable send = new System.Collections.Hashtable();
		int[] ids = new int[CacheCommodityPurchase.cache.Count];
		int[] types = new int[CacheCommodityPurchase.cache.Count];
		int[] counts = new int[CacheCommodityPurchase.cache.Count];
		int j = 0;
		CacheCommodityPurchase ccp;
		foreach (CacheCommodityPurchase _ccp in CacheCommodityPurchase.cache)
		{
			ccp = _ccp as CacheCommodityPurchase;
			ids[j] = ccp.id;
			counts[j] = ccp.count;
			types[j] = ccp.type;
			j++;
		}
		CacheCommodityPurchase.cache.Clear();

		send["id"] = ids;
		send["type"] = types;
		send["count"] = counts;

		return send;
	}

	[System.NonSerialized]
	public static int newMasterStage;
	[System.NonSerialized]
	public static int cost_stg;

	[System.NonSerialized]
	public static List<int> listChooseMasterStage = new List<int>();

	[System.NonSerialized]
	public static string announcement;
	[System.NonSerialized]
	public static int continousLogin;

	[System.NonSerialized]
	public static bool resetFriendList = false;

	[System.NonSerialized]
	public static MyAudio musicLobby;

	[System.NonSerialized]
	public static string abVersion = string.Empty;

	/// <summary>
	/// Starts at 1 rather than 0.
	/// </summary>
	[System.NonSerialized]
	public static int lobbyType = 1;
	[System.NonSerialized]
	public static bool show_shieldshop;

	public virtual void Main()
	{
	}
}
