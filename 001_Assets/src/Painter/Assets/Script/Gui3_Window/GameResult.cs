/*
 * Drives the end-of-stage result window. Awake caches what the finished game earned (materials,
 * gold, remaining time and HP, exp capped at max level), adds the materials to the profile, and,
 * when online, sends the result to the server. Start then runs a step machine that Update advances
 * with the stepTempo timer and the shared intAI counter: exp (0), gold (1), time score (2), HP
 * score (3), then materials and the back button (5). Each Show method drains intAI a chunk per
 * frame, or all at once after a touch sets isSkip, and calls StepInit for the next step once
 * nothing is left. The time and HP chunks add to score, which opens stars on normal stages or
 * fills master exp on master stages. OnClickBack leaves only after the server reply has set
 * isReceive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GameResult : MonoBehaviour
{
	public UILabel labelSub, labelMasterTitle, labelMasterPer, labelMasterComplete; // Left side tips on the result window
	public UISprite fillSpriteMasterExp, spriteMaster; // Master stage exp meter
	public UILabel labelExpSub, labelExpPer, labelLv, labelLvUp; // Exp and level after mission
	public UISprite spriteExp;
	public UILabel labelGameGoldSub, labelGameGold, labelTotalGoldSub, labelTotalGold; // Gold sub, gain and total
	public UILabel labelTimeSub, labelTime, labelHpSub, labelHp, labelScoreSub, labelScore; // Time and hp sub, gain and total
	public UILabel labelRecord; // Update a new record?
	public UILabel labelMatSub;
	/// <summary>
	/// All slot arrays hold six entries; ShowMaterial indexes them directly, with one slot per
	/// earned material plus one for gems.
	/// </summary>
	public UILabel[] labelMatLv = new UILabel[6], labelMatAmount = new UILabel[6];
	public UISprite[] spriteMat = new UISprite[6];
	public GameObject[] goMat = new GameObject[6];
	/// <summary>
	/// goGem entries sit under the matching stars; ShowStar hides a star's gem when that star was
	/// already earned in an earlier play.
	/// </summary>
	public GameObject[] goStar = new GameObject[3], goGem = new GameObject[3]; // Stars earned after mission
	public GameObject goBtnBack;
	public GameObject goStage, goMaster; // Stage and master stage special
	public ParticleSystem particleCoin;
	public ParticleSystem particleExp, particleExpUp, particleMaster;
	/// <summary>
	/// The displayed gold values: ShowGold moves each chunk from cacheGainGold to cacheTotalGold,
	/// so only the labels animate, not the profile.
	/// </summary>
	int cacheGainGold, cacheTotalGold;
	/// <summary>
	/// Parallel arrays with the same index per material; they stay null when nothing was earned,
	/// which ShowMaterial and the server payload both test.
	/// </summary>
	int [] cacheMatID, cacheMatCount;
	TableStageSetting setting;
	StageData stageData;
	/// <summary>
	/// Time is scaled by 100 and HP by 5000; their sum is the stage score. Both are drained to zero
	/// while score grows.
	/// </summary>
	int cacheRemainTime, cacheRemainHp;
	/// <summary>
	/// Reused by every step: Init loads a total, Get returns the next chunk and GetRemain the rest.
	/// A non-positive result ends the step.
	/// </summary>
	AI_VALUE_INT intAI;
	/// <summary>
	/// Open trait count at the level before exp is added; CalculateExp compares against it to
	/// decide on the new-slot hint.
	/// </summary>
	int orgOpenTraitCount;
	bool isHintSlot;
	/// <summary>
	/// Next star index to test against needScores, running 0 to 3.
	/// </summary>
	int indexStarOpen;
	/// <summary>
	/// Star count before this play; the rise in stageData.star is paid out as gems.
	/// </summary>
	int orgStar;
	/// <summary>
	/// Set by a touch and cleared by the next Show method that consumes it.
	/// </summary>
	bool isSkip;
	MYTIME stepTempo;
	int step;
	/// <summary>
	/// score is the running sum of drained time and HP; oldScore is the previous local rank score,
	/// 0 if none, used for the record label.
	/// </summary>
	int score, oldScore;
	/// <summary>
	/// isReceive means the server replied, or the game is offline; isHome means back was pressed
	/// earlier, so the reply re-runs OnClickBack.
	/// </summary>
	bool isReceive, isHome;
	
	int cacheExp;
	
	/// <summary>
	/// True only while this master stage's exp still counts; cleared once the master level rises.
	/// </summary>
	bool calculateMaster;
	
	[System.NonSerialized]
	private static int finalCostStg = 0;
	
	public GameResult ()
	{
		intAI = new AI_VALUE_INT();
		labelSub = null;
		labelExpSub = null;
		labelExpPer = null;
		labelLv = null;
		labelLvUp = null;
		spriteExp = null;
		labelGameGoldSub = null;
		labelGameGold = null;
		labelTotalGoldSub = null;
		labelTotalGold = null;
		labelTimeSub = null;
		labelTime = null;
		labelHpSub = null;
		labelHp = null;
		labelScoreSub = null;
		labelScore = null;
		stepTempo = new MYTIME();
		
		labelMasterTitle = null;
		labelMasterPer = null;
		labelMasterComplete = null;
		fillSpriteMasterExp = null;
		spriteMaster = null;
		
		cacheExp = 0;
		
		calculateMaster = false;
	}
	
	/// <summary>
	/// Init local settings and cache action data to be saved.
	/// </summary>
	public virtual void Awake()
	{
		// Must be set first: every later step reads setting.id.
		setting = NewManagerStage.self.setting;
		
		// Calculate the cost stamina of this stage
		finalCostStg = TableStageSetting.IsMaster() ? (int)Mathf.Ceil(CacheData.cost_stg / 2f) : 0;
		
		// Init text
		labelSub.text = MyTips.GetTip(1005+6000);
		labelExpSub.text = MyTips.GetTip(1006+6000);
		labelGameGoldSub.text = MyTips.GetTip(1007+6000);
		labelTotalGoldSub.text = MyTips.GetTip(1008+6000);
		labelTimeSub.text = MyTips.GetTip(1010+6000);
		labelHpSub.text = MyTips.GetTip(1011+6000);
		labelScoreSub.text = MyTips.GetTip(1012+6000);
		labelRecord.text = MyTips.GetTip(1015+6000);
		labelMatSub.text = MyTips.GetTip(1024+6000);
		
		if (TableStageSetting.IsMaster())
		{
			labelMasterTitle.text = MyTips.GetTip(1058);
			labelMasterComplete.text = MyTips.GetTip(1059);
			labelMasterComplete.gameObject.SetActive(false);
			
			// The stage is the current master stage when the profile level equals its index.
			// AddMasterExp(0) then only draws the meter as it stands.
			calculateMaster = MemberProfile.lv == TableStageSetting.GetIndex(setting.id);
			
			if (calculateMaster)
			{
				AddMasterExp(0);
				spriteMaster.spriteName = "EliteButton";
			}
			else
			{
				// A master stage already cleared shows a full meter and plays its particle at
				// once.
				fillSpriteMasterExp.fillAmount = 1f;
				labelMasterPer.text = "100%";
				spriteMaster.spriteName = "EliteDiamond";
				
				particleMaster.playOnAwake=true;
			}
			
			goStage.SetActive(false);
			goMaster.SetActive(true);
		}
		else
		{
			goStage.SetActive(true);
			goMaster.SetActive(false);
		}
		
		labelScore.text = "0";
		labelLvUp.gameObject.SetActive(false);
		labelLvUp.text = MyTips.GetTip(1014+6000);
		for(int index = 0 ; index < goStar.Length ; index++)  goStar[index].SetActive (false);
		labelRecord.gameObject.SetActive(false);
		goBtnBack.SetActive(false);
		
		// Star data update
		stageData = MemberProfile.stageData[setting.id] as StageData;
		// A missing entry is created and stored in the profile, so later star updates land there.
		if (stageData == null)
		{
			stageData = new StageData();
			stageData.stageID = setting.id;
			MemberProfile.stageData[setting.id] = stageData;
		}
		orgStar = stageData.star;
		
		// Earned material
		Dictionary<int, int> matHash = GamePlay.self.GetMaterial();
		// Materials are added and saved here, before any animation. The cached arrays feed the
		// server payload and ShowMaterial.
		if (matHash.Count > 0)
		{
			cacheMatID = new int[matHash.Count];
			cacheMatCount = new int[matHash.Count];
			int index = 0;
			foreach(KeyValuePair<int, int> pair in matHash)
			{
				cacheMatID[index] = pair.Key;
				cacheMatCount[index] = pair.Value;
				MemberProfile.AddMaterial(pair.Key, pair.Value);
				index++;
			}
			
			GameSaveLoad.SaveMaterial();
		}
		
		// Cache gain gold
		cacheGainGold = GamePlay.self.GetGold();
		
		// Example: 12.34 s left gives 1234 and 3 HP gives 15000, a score of 16234.
		cacheRemainTime = (int)(GamePlay.self.GetRemainTime() * 100);
		cacheRemainHp = GamePlay.self.GetRemainHp() * 5000;
		
		cacheExp = (int)GamePlay.self.GetStone();
		// Exp past the max level is dropped, e.g. 500 earned with 120 over max keeps 380.
		cacheExp -= MyCharacterInfo.current.CalculateOverExp(cacheExp, GameConst.maxCharacterLv);
		
		// These calls read orgStar, the cached exp, gold, materials, time and HP, so they must run
		// after those are set above.
		if (!MyGameSetting.isOnline)
			isReceive = true;
		else
		{
			SendCCBGameTime();
			SendNormalResultToServer();
		}
		
		// Get old data
		RankData rd = RankData.tableLocal[setting.id] as RankData;
		if (rd != null)
			oldScore = rd.score;
		
		RankStore.ClearTable(setting.id);
	}
	
	public virtual void SendCCBGameTime()
	{
		int times = CalculateGameTime.GetTime();
		
		// The first clear of each of these three stages sends its own event code.
		if (orgStar == 0)
		{
			switch (setting.id)
			{
				case 101020:
					ManagerReceive.SendCCBGameTime(1, times);
					break;
					
				case 102020:
					ManagerReceive.SendCCBGameTime(2, times);
					break;
					
				case 103020:
					ManagerReceive.SendCCBGameTime(3, times);
					break;
			}
		}
		
		// This stage sends another code the first time its score reaches the third-star threshold.
		if (setting.id == 103020 && orgStar < 3)
		{
			if ((cacheRemainTime + cacheRemainHp) >= setting.needScores[2])
			{
				ManagerReceive.SendCCBGameTime(4, times);
			}
		}
		
		// The check uses the uncapped stone amount. Each listed character id sends its own code
		// when the result is 1; other characters send nothing.
		int isMaxLv = MyCharacterInfo.current.IsMaxLvWhenEarnExp(GamePlay.self.GetStone(), GameConst.maxCharacterLv);
		
		if (isMaxLv == 1)
		{
			switch (MemberProfile.useCharacter)
			{
				case 6040001:
					ManagerReceive.SendCCBGameTime(11, times);
					break;
					
				case 6030001:
					ManagerReceive.SendCCBGameTime(12, times);
					break;
					
				case 6040002:
					ManagerReceive.SendCCBGameTime(13, times);
					break;
					
				case 6040003:
					ManagerReceive.SendCCBGameTime(14, times);
					break;
					
				case 6040006:
					ManagerReceive.SendCCBGameTime(15, times);
					break;
					
				case 6040004:
					ManagerReceive.SendCCBGameTime(16, times);
					break;
					
				case 6030003:
					ManagerReceive.SendCCBGameTime(17, times);
					break;
					
				case 6030004:
					ManagerReceive.SendCCBGameTime(18, times);
					break;

				case 6030005:
					ManagerReceive.SendCCBGameTime(19, times);
					break;
					
				case 6040005:
					ManagerReceive.SendCCBGameTime(20, times);
					break;
					
				case 6030002:
					ManagerReceive.SendCCBGameTime(21, times);
					break;
			}
		}
	}
	
	public virtual void SendNormalResultToServer()
	{
		Hashtable data = new Hashtable();
		data.Add("role_f_id", MemberProfile.useCharacter);
		data.Add("role_exp", cacheExp);
		data.Add("pass", 1);
		data.Add("total_kill", GamePlay.self.totalKill);
		data.Add("boss_kill", GamePlay.self.bossKill);
		data.Add("money", cacheGainGold);
		data.Add("diamond", GamePlay.self.GetGem());
		data.Add("remain_hp", GamePlay.self.GetRemainHp());
		data.Add("remain_time", cacheRemainTime);
		// The same time plus HP sum that the animation turns into score; remain_hp is sent raw and
		// remain_time scaled.
		data.Add("score", (cacheRemainTime + cacheRemainHp));
		data.Add("stage_f_id", NewManagerStage.self.nowStage);
		TableCharacter data_tc = TableCharacter.GetData(MemberProfile.useCharacter);
		data.Add("strength_max", data_tc.strength);
		data.Add("strength_cost", data_tc.strengthCost);
		data.Add("strength_recover", data_tc.strengthRecover);
		data.Add("detect_range", TableCharacter.GetData(MemberProfile.useCharacter).detectRange);
		data.Add("weapon_attack", PlayerAI.self.FetchAllWeaponPower());
		data.Add("weapon_f_id", MyCharacterInfo.current.GetEquipWeapon());
		data.Add("special_power", PlayerAI.self.skillPower);
		
		// Used items become two parallel arrays, id and count, sent only when any were used.
		if (PlayerAI.self.usedItems.Count > 0)
		{
			int [] propID = new int[PlayerAI.self.usedItems.Count];
			int [] propCount = new int[PlayerAI.self.usedItems.Count];
			
			for(int index = 0 ; index < PlayerAI.self.usedItems.Count ; index++)
			{
				propID[index] = PlayerAI.self.usedItems[index].id;
				propCount[index] = PlayerAI.self.usedItems[index].count;
			}
			
			data.Add("props_f_id", propID);
			data.Add("props_count", propCount);
		}
		
		if (cacheMatID != null)
		{
			data.Add("material_f_id", cacheMatID);
			data.Add("material_count", cacheMatCount);
		}
		
		// A currentType of 1 sends the master HP scale, otherwise the normal one.
		data.Add("blood_ratio", TableStageSetting.currentType == 1 ? setting.plusEnemyHpScaleMaster.ToString() : setting.plusEnemyHpScale.ToString());
		
		// Update friend list
		Hashtable header = new Hashtable();
		header.Add("token", MemberProfile.token);
		// Requested separately; only the StageSettle reply sets isReceive.
		ServerCommunicate.CreateCommunicate("FriendList", ServerCommunicate.URL.FriendList, header, false, new ServerCommunicate.OnReceive( ManagerReceive.ReceiveFriendList) );
		
		// Send stage result
		header = new Hashtable();
		header.Add("token", MemberProfile.token);
		header.Add("data", data);
		ServerCommunicate.CreateCommunicate("GameResult", ServerCommunicate.URL.StageSettle, header, new ServerCommunicate.OnReceive( OnReceiveGameResult ));
	}
	
	public virtual void OnReceiveGameResult(string data)
	{
		isReceive = true;
		if (isHome)
			OnClickBack(null);
	}
	
	/// <summary>
	/// Result animation launcher.
	/// </summary>
	public virtual void Start()
	{
		StepInit(0);
	}
	
	/// <summary>
	/// Check if a touch skips the current step.
	/// </summary>
	public virtual void CheckSkipTouch()
	{
		// Only a touch that begins, and only when no skip is pending. GoEnd drives the timer to
		// its end so the step finishes at once.
		if (!isSkip && Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				isSkip = true;
				stepTempo.GoEnd();
			}
		}
	}
	
	/// <summary>
	/// Result view animation processor.
	/// </summary>
	public virtual void Update()
	{
		CheckSkipTouch();
		// In step 0, the End state loads the exp counter through ShowExp and NoLoop states drain
		// it. Step 1 runs every frame, whatever the timer.
		MyTimeState timerState = stepTempo.CheckEnd(false);
		
		switch (step)
		{
			case 0: // Show EXP
				if (timerState == MyTimeState.End)
					ShowExp();
				else if (timerState == MyTimeState.NoLoop) // Calculate gain EXP
					CalculateExp();
				break;
				
			case 1: // Show gold
				ShowGold();
				break;
				
			case 2: // Show time score
				if (timerState == MyTimeState.NoLoop)
					ShowTimeScore();
				break;
				
			case 3: // Show HP score
				if (timerState == MyTimeState.NoLoop)
					ShowHpScore();
				break;
				
			case 4: // Show player rank
				if (timerState == MyTimeState.End)
					ShowPlayerRank();
				break;
			
			case 5: // Show back button
				if (timerState == MyTimeState.End)
					goBtnBack.SetActive(true);
				break;
		}
	}
	
	/// <summary>
	/// Initialize step and timer.
	/// </summary>
	/// <param name="newStep">
	/// A <see cref="System.Int32"/>
	/// </param>
	public virtual void StepInit(int newStep)
	{
		step = newStep;
		
		switch (step)
		{
			case 0:
				// Init
				labelLv.text = (MyCharacterInfo.current.lv[0] + 1).ToString();
				labelExpPer.text = FSTool.GetLabelPercentage(MyCharacterInfo.current.expPercentage[0]);
				spriteExp.fillAmount = MyCharacterInfo.current.expPercentage[0];
				
				stepTempo.Set_Block(0.5f);
				stepTempo.Start();
				
				// Gold and gems go into the profile and are saved now; the labels start from the
				// old total and count up on their own.
				labelGameGold.text = cacheGainGold.ToString();
				labelTotalGold.text = MemberProfile.gold.ToString();
				
				cacheTotalGold = MemberProfile.gold;
				
				MemberProfile.gold += cacheGainGold;
				MemberProfile.gem += GamePlay.self.GetGem();
				GameSaveLoad.SaveGold();
				
				labelTime.text = cacheRemainTime.ToString();
				labelHp.text = cacheRemainHp.ToString();
				
				break;
			
			case 1:
				// Saved only after the exp step has added all exp through AddExp.
				GameSaveLoad.SaveCharacterInfo();
				
				// Init
				intAI.Init(cacheGainGold, 2f);
				particleCoin.Play();
				
				SoundPlay.PlaySound("getCoin", true);
				break;
			
			case 2:
				// Stops the coin effect from looping and stops the coin sound started in step 1.
				particleCoin.loop = false;
				SoundPlay.StopSound();
				
				// Init
				intAI.Init(cacheRemainTime, 2f);
				stepTempo.Set_Block(1f);
				stepTempo.Start();
				break;
			
			case 3:
				// Init
				intAI.Init(cacheRemainHp, 2f);
				break;
				
			case 4:
				// Gems equal the stars gained, then the timer restarts for the rank step.
				if (orgStar != stageData.star)
				{
					GameSaveLoad.SaveMapStar();
					Debug.Log ("before gem = " + MemberProfile.gem);
					MemberProfile.gem += (stageData.star - orgStar);
					Debug.Log ("after gem = " + MemberProfile.gem);
					GameSaveLoad.SaveGem();
				}
				stepTempo.Start();
				break;
				
			case 5:
				ShowMaterial();
				stepTempo.Set_Block(1f);
				stepTempo.Start();
				break;
		}
	}
	
	/// <summary>
	/// Only calculate character EXP gain.
	/// </summary>
	public virtual void ShowExp()
	{
		// Loads the capped exp into the counter and records the trait count at the current level
		// for the level-up hint.
		intAI.Init(cacheExp, 2f);
		orgOpenTraitCount = TableTraitOpen.GetData(MemberProfile.useCharacter).GetOpenCount(MyCharacterInfo.current.lv[0] + 1);
	}
	
	/// <summary>
	/// Calculate EXP based on timer.
	/// </summary>
	public virtual void CalculateExp()
	{
		int number = 0;
		
		// Each chunk goes through AddExp, which reports a level up, so levels can rise across
		// several frames. The trait-slot notice is queued once per window.
		if (isSkip)
		{
			isSkip = false;
			number = intAI.GetRemain();
		}
		else
			number = intAI.Get ();
		
		if (number > 0)
		{
			bool isLvUp = MyCharacterInfo.current.AddExp(0, number);
			labelExpPer.text = FSTool.GetLabelPercentage(MyCharacterInfo.current.expPercentage[0]);
			spriteExp.fillAmount = MyCharacterInfo.current.expPercentage[0];
			
			if (isLvUp) // Level up
			{
				labelLv.text = (MyCharacterInfo.current.lv[0] + 1).ToString();
				labelLvUp.gameObject.SetActive(true);
				particleExp.Play();
				particleExpUp.Play();
				
				SoundManager.CreateOnceAudio(SoundPlay.Get_Sound("lvUp"), SoundManager.vol_sound, "Sound#lvUp");
				
				// Hint play new trait slot
				if (!isHintSlot)
				{
					int newOpenTraitCount = TableTraitOpen.GetData(MemberProfile.useCharacter).GetOpenCount(MyCharacterInfo.current.lv[0] + 1);
					if (newOpenTraitCount > orgOpenTraitCount)
					{
						isHintSlot = true;
						TableCharacterDescription tcData = TableCharacterDescription.GetData(MemberProfile.useCharacter);
						CacheData.lobbyNotification.Add(NotificationInfo.Create(ColdText.Combine(MyTips.GetTip(1018+6000), new string[]{tcData.characterName}), string.Empty));
						UILobbyButtonNew.isPrepare = true;
					}
				}
			}
		}
		else
		{
			// When exp is drained and no gold was earned, the gold step is skipped, and the save
			// that step 1 would do is done here.
			if (cacheGainGold <= 0)
				GameSaveLoad.SaveCharacterInfo();
			StepInit((cacheGainGold <= 0) ? 2 : 1);
		}
	}
	
	/// <summary>
	/// Only calculate game gold gain.
	/// </summary>
	public virtual void ShowGold()
	{
		int number = 0;
		
		if (isSkip)
		{
			isSkip = false;
			number = intAI.GetRemain();
		}
		else
			number = intAI.Get ();
		
		if (number > 0)
		{
			// Example: 300 gain and 1000 total with a chunk of 100 show 200 and 1100.
			cacheTotalGold += number;
			cacheGainGold -= number;
			
			labelGameGold.text = cacheGainGold.ToString();
			labelTotalGold.text = cacheTotalGold.ToString();
		}
		else
			StepInit(2);
	}
	
	/// <summary>
	/// Only calculate time gain.
	/// </summary>
	public virtual void ShowTimeScore()
	{
		int number = 0;
		
		if (isSkip)
		{
			isSkip = false;
			number = intAI.GetRemain();
		}
		else
			number = intAI.Get ();
		
		if (number > 0)
		{
			score += number;
			cacheRemainTime -= number;
			
			labelTime.text = cacheRemainTime.ToString();
			labelScore.text = score.ToString();
			
			// On master stages score feeds master exp instead of stars.
			if (TableStageSetting.IsMaster())
				AddMasterExp(number);
			else
				ShowStar();
		}
		else
			StepInit(3);
	}
	
	/// <summary>
	/// Only calculate HP gain.
	/// </summary>
	public virtual void ShowHpScore()
	{
		int number = 0;
		
		if (isSkip)
		{
			isSkip = false;
			number = intAI.GetRemain();
		}
		else
			number = intAI.Get ();
		
		if (number > 0)
		{
			score += number;
			cacheRemainHp -= number;
			
			labelHp.text = cacheRemainHp.ToString();
			labelScore.text = score.ToString();
			
			if (TableStageSetting.IsMaster())
				AddMasterExp(number);
			else
				ShowStar();
		}
		else
		{
			// The record label shows when score beats the previous local score. Star gems are the
			// difference, e.g. orgStar 1 reaching 3 adds 2 gems, and the step then jumps to 5.
			if (score > oldScore && !labelRecord.gameObject.activeSelf)
				labelRecord.gameObject.SetActive(true);
			
			if (orgStar != stageData.star)
			{
				GameSaveLoad.SaveMapStar();
				MemberProfile.gem += (stageData.star - orgStar);
				GameSaveLoad.SaveGem();
			}
			
			StepInit(5);
		}
	}
	
	/// <summary>
	/// Show the stars reached by the current score.
	/// </summary>
	public virtual void ShowStar()
	{
		// Loops so that one large chunk can cross several thresholds. Example: needScores {1000,
		// 5000, 12000} and score 6000 open stars 0 and 1.
		while (indexStarOpen < 3 && score >= setting.needScores[indexStarOpen])
		{
			goStar[indexStarOpen].SetActive(true);
			
			// A star above the old best raises stageData.star; one already held loses its gem
			// icon, since that gem was paid before.
			if (stageData.star <= indexStarOpen)
				stageData.star = indexStarOpen + 1;
			else
				goGem[indexStarOpen].SetActive(false);
			
			indexStarOpen++;
		}
	}
	
	/// <summary>
	/// When star tween finished. Play star sound.
	/// </summary>
	public virtual void OnStarTweenFinished(UITweener tw)
	{
		SoundManager.CreateOnceAudio(SoundPlay.Get_Sound("getStar"), SoundManager.vol_sound, "Sound#GetStar");
	}
	
	public virtual void AddMasterExp(int amount)
	{
		if (calculateMaster)
		{
			MemberProfile.exp += amount;
		
			// Capped at 1, e.g. masterExp 10000 and exp 2500 give 0.25, shown as the percent
			// label.
			fillSpriteMasterExp.fillAmount = Mathf.Min(1f, (float)MemberProfile.exp / (float)setting.masterExp);
			labelMasterPer.text = FSTool.GetLabelPercentage(fillSpriteMasterExp.fillAmount);
			
			// Reaching the threshold raises the level and resets exp to 0, dropping any excess.
			// Max stamina comes from the next table entry plus the VIP bonus, and stamina below it
			// is refilled with no cost charged.
			if (MemberProfile.exp >= setting.masterExp)
			{
				MemberProfile.lv += 1;
				MemberProfile.exp = 0;
				MemberProfile.strengthMax = TableStageSetting.list[MemberProfile.lv - 1].maxStg + VIP.FetchLocalTeamMaxStg();
				
				if (MemberProfile.strength < MemberProfile.strengthMax)
				{
					MemberProfile.strength = MemberProfile.strengthMax;
					finalCostStg = 0;
				}
				
				labelMasterComplete.gameObject.SetActive(true);
				particleMaster.Play();
				
				CacheData.lobbyNotification.Add(NotificationInfo.Create(MyTips.GetTip(1019+6000), "lvUp"));
				SoundManager.CreateOnceAudio(SoundPlay.Get_Sound("lvUp"), SoundManager.vol_sound, "Sound#lvUp");
				CacheData.newMasterStage = MemberProfile.GetNextStage(setting.id, false);
				
				spriteMaster.spriteName = "EliteDiamond";
				calculateMaster = false;
			}
		}
	}
	
	/// <summary>
	/// Add the score to the master exp of the current master stage.
	/// </summary>
	public virtual void ShowPlayerRank()
	{
		// Adds the whole score at once when the type is 1 and this is the current master stage. On
		// reaching the threshold it waits for OnTweenFinishedMaster to open step 5; otherwise it
		// goes to step 5 directly.
		if (TableStageSetting.currentType == 1 && MemberProfile.lv == TableStageSetting.GetIndex(setting.id))
		{
			MemberProfile.exp += score;
			
			Debug.Log ("MemberProfile.exp = " + MemberProfile.exp);
			
			if (MemberProfile.exp >= setting.masterExp)
			{
				MemberProfile.lv += 1;
				MemberProfile.exp = 0;

				labelMasterComplete.gameObject.SetActive(true);
				particleMaster.Play();

				CacheData.lobbyNotification.Add(NotificationInfo.Create(MyTips.GetTip(1019+6000), "lvUp"));
				SoundManager.CreateOnceAudio(SoundPlay.Get_Sound("lvUp"), SoundManager.vol_sound, "Sound#lvUp");
				CacheData.newMasterStage = MemberProfile.GetNextStage(setting.id, false);
				
				Debug.Log ("newMasterStage = " + CacheData.newMasterStage);
			}
			else
				StepInit(5);
		}
		else
			StepInit(5);
	}
	
	public virtual void OnTweenFinishedMaster(UITweener tw)
	{
		// Tween callback that moves on to the material step after the master completion display.
		StepInit(5);
	}
	
	/// <summary>
	/// Show material slots based on the gain list.
	/// </summary>
	public virtual void ShowMaterial()
	{
		// The gem slot follows the materials, e.g. two materials put gems in slot 2.
		int mat_index = 0;
		
		if (cacheMatID != null)
		{
			mat_index = cacheMatID.Length;
			
			for(int index = 0 ; index < cacheMatID.Length ; index++)
			{
				// The level label shows the last digit plus one and the icon uses the id divided
				// by 10, e.g. 20345 gives Lv6 and Loot_2034; id 13100 hides the level.
				labelMatLv[index].enabled = !(cacheMatID[index] == 13100);
				labelMatLv[index].text = "Lv" + ((cacheMatID[index]%10) + 1);
				labelMatAmount[index].text = "x" + cacheMatCount[index];
				FSTool.SetIcon(spriteMat[index], "Loot", "Loot_" + (cacheMatID[index] / 10));
				goMat[index].SetActive(true);
			}
		}
		
		int gain_gem = GamePlay.self.GetGem();
		if (gain_gem > 0)
		{
			goMat[mat_index].SetActive(true);
			FSTool.SetIcon(spriteMat[mat_index], "Loot", "Loot_1001");
			labelMatLv[mat_index].enabled = false;
			labelMatAmount[mat_index].text = "x" + gain_gem;
		}
	}
	
	/// <summary>
	/// Remove this result window.
	/// </summary>
	public virtual void OnClickBack(GameObject go)
	{
		// Stamina is charged only when actually leaving, after the reply has arrived.
		if (isReceive)
		{
			ManagerWaitReceive.Hide("Camera");
			
			CacheData.CostStrength(finalCostStg);
			
			NewManagerStage.self.OnGameLeave(null);
		}
		else
		{
			// Shows a wait overlay. OnReceiveGameResult sees isHome and calls this again.
			isHome = true;
			ManagerWaitReceive.Show(transform, "Camera", "WaitReceive", WaitReceiveLayerOption.assign);
		}
	}
	
	public virtual void OnDestroy()
	{
		// Drops references to sprites and particle systems as the window is destroyed.
		for(int index = 0 ; index < spriteMat.Length ; index++)
			spriteMat[index] = null;
		particleCoin = null;
		particleExp = null;
		particleExpUp = null;
		particleMaster = null;
		spriteExp = null;
		
		fillSpriteMasterExp = null;
		spriteMaster = null;
	}
	
	public virtual void EditorSet()
	{
	}
	
	public virtual void Main()
	{
	}
}
