/*
 * Defeat screen. Input is blocked for three seconds; after that, a first touch reveals the
 * continue label, and a new touch while it is visible leaves the game through NewManagerStage. On
 * Start it reports the failure to the server when online. The report posts pass 2, the character,
 * any used items, and a mission or stage id depending on TableStageSetting.IsMission.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameFail : GameBase
{
	public UILabel labelDefeat;
	public UILabel labelDie;
	public UILabel labelContinue;
	
	public MYTIME delay = new MYTIME();	//一開始無法按，避免誤觸
	
	public virtual void Awake ()
	{
		delay.Set_Block(3.0f);
		delay.Start();
		
		labelDefeat.text = MyTips.GetTip(7002);
		labelContinue.text = MyTips.GetTip(7013);
		// Shown later by a touch after the delay or by OnTweenEnd.
		labelContinue.enabled = false;
		
		CacheData.show_shieldshop = true;
	}
	
	public virtual void Start ()
	{
		ToServer(ManagerReceive.OnReceiveNone);
	}
	
	public virtual void Update ()
	{
		// Run is returned while the three-second block is still active.
		MyTimeState state = delay.CheckEnd(false);
		if(state == MyTimeState.Run)
			return;
		
		if(Input.touchCount > 0)
		{
			// The first touch after the delay only reveals the prompt; leaving needs a touch in
			// the Began phase once it is visible.
			if(!labelContinue.enabled)
				labelContinue.enabled = true;
			else if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				NewManagerStage.self.OnGameLeave(null);
			}
		}
	}
	
	public virtual void OnTweenEnd (UITweener tw)
	{
		labelContinue.enabled = true;
	}
	
	/// <summary>
	/// True selects tip 7004, false selects tip 7003.
	/// </summary>
	public virtual void SetDieType (bool isTimeUp)
	{
		labelDie.text = isTimeUp == false ? MyTips.GetTip(7003) : MyTips.GetTip(7004);
	}
	
	/// <summary>
	/// Static and a no-op offline; callBack is handed to CreateCommunicate alongside
	/// OnReceiveGameResult.
	/// </summary>
	public static void ToServer(ServerCommunicate.OnReceive callBack)
	{
		if(MyGameSetting.isOnline == false)
			return;
		
		Hashtable dataJson = new Hashtable();
	
		dataJson.Add("role_f_id", MemberProfile.useCharacter);
		dataJson.Add("pass", 2);
		
		// Item ids and counts are parallel arrays by index, added only when at least one item was
		// used.
		if(PlayerAI.self.usedItems.Count > 0)
		{
			int[] idList = new int[PlayerAI.self.usedItems.Count];
			int[] countList = new int[PlayerAI.self.usedItems.Count];
			
			for(int i = 0; i < PlayerAI.self.usedItems.Count; i++)
			{
				idList[i] = PlayerAI.self.usedItems[i].id;
				countList[i] = PlayerAI.self.usedItems[i].count;
			}
			
			dataJson.Add("props_f_id", idList);
			dataJson.Add("props_count", countList);
		}
			
		Hashtable post = new Hashtable();
		post.Add("token", MemberProfile.token);
		post.Add("data", dataJson);
		
		// Adding task_f_id after dataJson went into post still reaches the request, since post
		// holds a reference to the same Hashtable.
		if(TableStageSetting.IsMission() == true)
		{
			dataJson.Add("task_f_id", CacheData.missionActive);
			ServerCommunicate.CreateCommunicate(
				"TaskFail", 
				ServerCommunicate.URL.TaskSettle, 
				post, 
				new ServerCommunicate.OnReceive(OnReceiveGameResult),
				callBack);	
		}
		else
		{
			dataJson.Add("stage_f_id", NewManagerStage.self.nowStage);
			ServerCommunicate.CreateCommunicate(
				"StageFail", 
				ServerCommunicate.URL.StageSettle, 
				post, 
				new ServerCommunicate.OnReceive(OnReceiveGameResult),
				callBack);	
		}
			
	}
	
	public static void OnReceiveGameResult(string data)
	{
		
	}
}
