/*
 * Mission-success screen. Awake turns remaining HP into gp, adds it to the mission's stored
 * nowPoint and shows the old total as tp. Each time stepTempo ends, Update moves a portion of gp
 * into tp through intAI, and a touch moves the rest at once. When nothing is left, the home button
 * appears. Start posts the result; OnClickHome leaves only after the reply, otherwise it shows a
 * waiting overlay and OnReceiveGameResult leaves later.
 */
using UnityEngine;
using System.Collections;

//任務成功
[System.Serializable]
public class GameMissionResult : MonoBehaviour
{
	public UILabel labelSub;
	public UILabel labelGPSub;
	public UILabel labelGP;
	public UILabel labelTPSub;
	public UILabel labelTP;
	public UILabel labelBtnHome;
	
	public GameObject goBtn;
	
	/// <summary>
	/// Set when home was pressed before the server replied.
	/// </summary>
	private bool isHome = false;
	/// <summary>
	/// Set when the reply arrived, or immediately when offline.
	/// </summary>
	private bool isReceive = false;
	
	private MissionData md;
	
	private int gp;
	
	private int tp;
	
	//讓等等戰績與獎勵能慢慢顯示的功能
	private MYTIME stepTempo = new MYTIME();	
	//讓一次算完的總分，可緩慢轉換到用戶身上
	private AI_VALUE_INT intAI = new AI_VALUE_INT();
	
	private bool isSkip;
	private bool isEnd;
	
	public virtual void Awake ()
	{		
		md = MissionData.GetData(CacheData.missionActive);
		//殘餘血量搭配轉換比例轉成gp
		gp = GamePlay.self.GetRemainHp() * 5000;
		gp /= md.unitPoint;
		
		tp = md.nowPoint;
		// The stored total is updated at once; only the on-screen tp counts up afterwards.
		md.nowPoint += gp;			//將任務累積的點數加上
		
		intAI.Init(gp, 2);
		
		labelGP.text = gp.ToString();
		labelTP.text = tp.ToString();
		
		labelSub.text = MyTips.GetTip(7005);
		labelGPSub.text = MyTips.GetTip(6011);
		labelTPSub.text = MyTips.GetTip(6012);
		labelBtnHome.text = MyTips.GetTip(10001);
		
		goBtn.SetActive(false);
	}
	
	public virtual void Start ()
	{
		stepTempo.Set_Block(1.0f);
		stepTempo.Start();
		
		SendMissionResultToServer();
	}
	
	public virtual void Update ()
	{
		if(isEnd == true)
			return;
		
		CheckSkipTouch();
		
		MyTimeState state = stepTempo.CheckEnd(false);
		
		// Each NoLoop result runs one transfer step.
		if(state == MyTimeState.NoLoop)
			ShowPoint();
	}
	
	public virtual void CheckSkipTouch ()
	{
		if(!isSkip && Input.touchCount > 0)
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				isSkip = true;
				// Forcing the timer to end makes the next check run ShowPoint with isSkip set.
				stepTempo.GoEnd();
			}
	}
	
	public virtual void ShowPoint ()
	{
		int changeScore = 0;
		//所跳過的分數一次輸出
		if(isSkip == true)
		{
			isSkip = false;
			// Everything not yet transferred is moved in a single step.
			changeScore = intAI.GetRemain();
		}
		else
			changeScore = intAI.Get();
		
		//分數有增加
		if(changeScore > 0)
		{
			tp += changeScore;
			gp -= changeScore;
			
			labelGP.text = gp.ToString();
			labelTP.text = tp.ToString();
		}
		else
		{
			// A step of 0 or less ends the count, stops Update's work and reveals the home button.
			isEnd = true;
			goBtn.SetActive(true);
		}
		
	}
	
	//與server下達成功獎勵
	public virtual void SendMissionResultToServer()
	{
		if(MyGameSetting.isOnline == false)
		{
			// Offline there is no reply to wait for, so home can leave at once.
			isReceive = true;
			return;
		}
		
		UITutorialCheck.missionComplete = !MemberProfile.IsTutorialFinished(18);
		
		Hashtable dataJson = new Hashtable();

		dataJson.Add("role_f_id", MemberProfile.useCharacter);
		dataJson.Add("pass", 1);
		dataJson.Add("total_kill", GamePlay.self.totalKill);
		dataJson.Add("boss_kill", GamePlay.self.bossKill);
		dataJson.Add("remain_hp", GamePlay.self.GetRemainHp());
		dataJson.Add("score", gp);
		dataJson.Add("task_f_id", CacheData.missionActive);

		TableCharacter tChar = TableCharacter.GetData(MemberProfile.useCharacter);
		dataJson.Add("strength_max", tChar.strength);
		dataJson.Add("strength_cost", tChar.strengthCost);
		dataJson.Add("strength_recover", tChar.strengthRecover);
		dataJson.Add("detect_range", TableCharacter.GetData(MemberProfile.useCharacter).detectRange);
		
		dataJson.Add("weapon_attack", PlayerAI.self.FetchAllWeaponPower());
		dataJson.Add("weapon_f_id", MyCharacterInfo.current.GetEquipWeapon());
		
		dataJson.Add("special_power", PlayerAI.self.skillPower);
		
		// Arrays are always allocated but sent only when items were used, as parallel id and count
		// lists.
		int[] idList = new int[PlayerAI.self.usedItems.Count];
		int[] countList = new int[PlayerAI.self.usedItems.Count];
		
		if(PlayerAI.self.usedItems.Count > 0)
		{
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
		ServerCommunicate.CreateCommunicate("GameMissionResult", ServerCommunicate.URL.TaskSettle, post, new ServerCommunicate.OnReceive(OnReceiveGameResult));
	}
	
	/// <summary>
	/// Finishes a home press that arrived before this reply.
	/// </summary>
	public virtual void OnReceiveGameResult (string data)
	{
		isReceive = true;
		
		if(isHome == true)
			OnClickHome(null);
	}
	
	public virtual void OnClickHome (GameObject go)
	{
		if(isReceive == true)
		{
			ManagerWaitReceive.Hide("Camera");
			NewManagerStage.self.OnGameLeave(null);
		}
		else
		{
			isHome = true;
			ManagerWaitReceive.Show(transform, "Camera", "WaitReceive", WaitReceiveLayerOption.assign);	
		}
	}
}
