/*
 * Runs one stage scene: Awake reads the data tables, fits the camera to the device, loads the
 * stage UI and calls CreateInit, which picks the stage or mission settings, any story text and the
 * map. Start then opens the intro story, the intro dialog or play. Callbacks move the scene on:
 * OnStoryEnd and OnDialogEnd lead into play or the result, OnGameOver shows fail or pass,
 * OnGamePassEnd runs the closing dialog or story, and OnGameResult shows new unlocks or the result
 * panel. Each panel is loaded on first use, parented under parentPanel, and reused after that. The
 * shared BlackBG object is toggled as panels open and close.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NewManagerStage : MonoBehaviour
{
	public int stageOpenFire		 = 101001;
	public int stageOpenRush		 = 101002;
	public int stageOpenItem		 = 101003;
	public int stageOpenSkill		 = 101004;
	
	public Transform parentPanel	 = null;
	public Transform parentSmallIcon = null;
		
	public GameDialog 		gameDialog 	= null;
	public GameFail			gameFail	= null;
	public GamePass 		gamePass	= null;
	public GameResult		gameResult	= null;
	public GamePause	 	gamePause 	= null;	
	public GameStory		gameStory	= null;
	public GamePlay     	gamePlay 	= null;
	public GameNewStuff   	gameNewStuff= null;
	public GameTop  		gameTop		= null;
	
	
	public GameObject		MainCamera		= null;
	public GameObject		CameraEffect	= null;
	public GameObject		SlowMotionEffect= null;
	public CameraShock		camerashock	= null;	
	
	public TableStageSetting setting 	 = null;
	public FollowTransform  followtransform = null;
	
	private GameObject goBG = null;
	public TableStory 		storyDialog = null;
	
	public float plusCoinRate  = 0.0f;
	public int   plusLucky	   = 0;
	
	public int 	 nowStage	   = 0;
	
	/// <summary>
	/// Assigned only as the last step of Awake, so it does not yet point to this manager while
	/// Awake's own calls run.
	/// </summary>
	[System.NonSerialized]
	public static NewManagerStage self = null;
	
	//小圖示
	public List<StoneHint> listStoneHint = new List<StoneHint>();
	
	/// <summary>
	/// Created lazily by PlayMusic and reused for every later track, so only one music source
	/// exists per stage.
	/// </summary>
	public MyAudio myAudioMusic = null;
	
	public void Awake ()
	{
		WEAPONSKILLINFO.Read();
		BULLETINFO.Read ();
		EMITTERINFO.Read();
		BULLETSKILLINFO.Read ();
		EFFECTINFO.Read ();
		ENEMYROLEINFO.Read ();
		AIINFO.Read ();
		
		TablePower.ReadWeapon();
		TablePower.ReadUniqueWeapon();
		TablePower.ReadSkill();

		// MainCamera must carry a FollowTransform and have a Camera in its children.
		// Global.TheCamera is later passed to each stone hint by CreateStoneHint.
		followtransform = (FollowTransform)MainCamera.GetComponent (typeof(FollowTransform));
		Global.TheCamera = (Camera)MainCamera.GetComponentInChildren (typeof(Camera));
		Vector3 tempScale;
		// Each device type sets its own camera follow bounds and the x scale of both effect
		// overlays. Device types not listed here keep the values set in the inspector.
		switch(MyDevice.Type)
		{
			case DEVICETYPE.iPhone:
			case DEVICETYPE.Android320x480:
			case DEVICETYPE.iPhone4:
				followtransform.Vertical = new Vector2(14.42f, -18f);
				followtransform.Horizontal = new Vector2(13.3f, -13.3f);
				tempScale = CameraEffect.transform.localScale;
				tempScale.x = 1;
				CameraEffect.transform.localScale = tempScale;
				tempScale = SlowMotionEffect.transform.localScale;
				tempScale.x = 1;
				SlowMotionEffect.transform.localScale = tempScale;
				break;
			case DEVICETYPE.iPhone5:
				followtransform.Vertical = new Vector2(14.1f, -18.27f);
				followtransform.Horizontal = new Vector2(11.35f, -11.44f);
				tempScale = CameraEffect.transform.localScale;
				tempScale.x = 1.2f;
				CameraEffect.transform.localScale = tempScale;
				tempScale = SlowMotionEffect.transform.localScale;
				tempScale.x = 1.2f;
				SlowMotionEffect.transform.localScale = tempScale;
				break;
			case DEVICETYPE.iPad:
			case DEVICETYPE.iPadRetina:
				followtransform.Vertical = new Vector2(14.3f, -18.2f);
				followtransform.Horizontal = new Vector2(14.89f, -14.8f);
				tempScale = CameraEffect.transform.localScale;
				tempScale.x = 0.88f;
				CameraEffect.transform.localScale = tempScale;
				tempScale = SlowMotionEffect.transform.localScale;
				tempScale.x = 0.88f;
				SlowMotionEffect.transform.localScale = tempScale;
				break;
			case DEVICETYPE.Android480x800:
				followtransform.Vertical = new Vector2(12.4f, -16.4f);
				followtransform.Horizontal = new Vector2(9.3f, -9.4f);
				tempScale = CameraEffect.transform.localScale;
				tempScale.x = 1.2f;
				CameraEffect.transform.localScale = tempScale;
				tempScale = SlowMotionEffect.transform.localScale;
				tempScale.x = 1.2f;
				SlowMotionEffect.transform.localScale = tempScale;
				break;
			case DEVICETYPE.AndroidHD:
				followtransform.Vertical = new Vector2(14.2f, -18.2f);
				followtransform.Horizontal = new Vector2(11.52f, -11f);
				tempScale = CameraEffect.transform.localScale;
				tempScale.x = 1.2f;
				CameraEffect.transform.localScale = tempScale;
				tempScale = SlowMotionEffect.transform.localScale;
				tempScale.x = 1.2f;
				SlowMotionEffect.transform.localScale = tempScale;
				break;
		}

		// Loaded before the GameObject.Find calls below, which look up the play panel, the black
		// backdrop and the small-icon parent by name.
		GameAssetLoad.LoadUI("Stage", true);		
		
		parentPanel	= GameObject.Find("GamePlay").transform;
		goBG = GameObject.Find("BlackBG");
		parentSmallIcon = GameObject.Find("PanelSmallIcon").transform;
		
		// Must run before Start, which branches on the storyDialog chosen here.
		CreateInit();
		
		// Fog colour is the only visual setting that differs between master stages and other
		// stages.
		if(TableStageSetting.IsMaster())
			RenderSettings.fogColor = Utility.FetchColor(131, 95, 129);
		else
			RenderSettings.fogColor = Utility.FetchColor(125, 178, 217);
		
		Resources.UnloadUnusedAssets();
		self = this;
	}
	
	public void OnDestroy()
	{	
		// The map is unloaded by the same setting.map string that CreateInit passed to LoadMap.
		EnemyList.Release();
		GameAssetLoad.UnLoadMap("" + setting.map);
		GameAssetLoad.UnLoadRole();
		GameAssetLoad.UnLoadEffect();		
		GameAssetLoad.UnLoadBullet();
		
		EnemyAI.Release();
		MyAnimation.ReleaseEvent();
	}
	
	/// <summary>
	/// For missions, builds setting and a dialog-only TableStory from MissionData. For stages,
	/// reads setting from the active ID and loads story only when the stage type allows it. Either
	/// way, the map is loaded last.
	/// </summary>
	public void CreateInit()
	{
		// Reset for each stage, so that OnGameResult only sees an advance made by this run's
		// AddPassState.
		CacheData.isAdvanceStage = false;
		if(TableStageSetting.IsMission())
		{
			setting = new TableStageSetting();
			MissionData d = MissionData.GetData(CacheData.missionActive);
			
			setting.map = d.map;
			setting.music = d.music;
			setting.time = d.gameTime;
			
			TableStory temp = new TableStory();
			temp.startDialog = TableStory.ReadDialog(d.dialogStart);
			temp.endDialog = TableStory.ReadDialog(d.dialogEnd);
			
			storyDialog = temp;
		}
		else
		{
			nowStage = ComponentStageInfo.activeID;
			setting = TableStageSetting.GetData(ComponentStageInfo.activeID);
			if(TableStageSetting.IsStage())
			{
				// Story is loaded only when the story option is on, or when this stage is the
				// player's last reached stage.
				if(GameOption.showStory || MemberProfile.GetLastStage() == ComponentStageInfo.activeID)
				{	
					// The chapter index is the thousands digit minus one. For example, ID 101002
					// gives 101002 / 1000 = 101, then 101 % 10 = 1, then 1 − 1 = 0.
					int storyfile = TableCharacterStoryLine.GetStoryLine(MemberProfile.useCharacter, (ComponentStageInfo.activeID / 1000 % 10) - 1);
					if(storyfile > 0)
					{
						TableStory.Read(storyfile);
						storyDialog = TableStory.GetData(ComponentStageInfo.activeID);
					}
				}
			}
			else
				storyDialog = null;
			
		}
		
		GameAssetLoad.LoadMap("" + setting.map);
	}
	
	/// <summary>
	/// Priority order: no story goes to play, then a start story with Length above 1, then a
	/// non-empty start dialog, and otherwise play.
	/// </summary>
	public void Start ()
	{
		if(storyDialog == null)
			AddPlayState();
		else if(storyDialog.startStory.Length>1)
			AddStoryState(true);
		else if(storyDialog.startDialog.Count > 0)
			AddDialogState(true);
		else
			AddPlayState();
	}
	
	/// <summary>
	/// The loop flag is applied at creation and again on every Play, so a reused source switches to
	/// the new track's looping.
	/// </summary>
	public void PlayMusic (string name, bool loop)
	{
		if(myAudioMusic==null)
			myAudioMusic = SoundManager.CreateAudio(true, loop, SoundManager.vol_music,"Stage#Music");
		
        myAudioMusic.Play(SoundPlay.Get_Music(name), loop);
	}
	
	public void StopMusic()
	{
		if(myAudioMusic!=null)
			myAudioMusic.Stop();
	}
	
	/// <summary>
	/// Creates the story panel once and reactivates it after that. The title is set only at
	/// creation. bStart selects the start or end story text.
	/// </summary>
	public void AddStoryState(bool bStart)
	{
		goBG.SetActive(false);
		if(gameStory == null)
		{
			Transform trans = GameAssetLoad.LoadUI("UIPlayStory",false).transform;
			// The prefab's local scale is saved before reparenting and restored after, because
			// assigning Transform.parent keeps world scale and would otherwise change the local
			// scale.
			Vector3 tempScale = trans.localScale;

			trans.parent = parentPanel;
			trans.localScale = tempScale;
			trans.localPosition = Vector3.zero;
		
			gameStory = (GameStory)trans.GetComponent(typeof(GameStory));
			if(gameStory == null)
			{
				Debug.LogError("* AddStoryState Error - Can't get [GameStory]");
				return;
			}
			
			gameStory.labelTitle.text = storyDialog.title;
		}
		else
		{
			gameStory.gameObject.SetActive(true);
		}
		
		gameStory.isStart = bStart;
		gameStory.textShow.SetText(bStart ? storyDialog.startStory : storyDialog.endStory);
		gameStory.textShow.Play();
		
		PlayMusic("story", true);
	}
	
	public void AddDialogState(bool bStart)
	{
		// Dialogs show the black backdrop, while the story and play states hide it.
		goBG.SetActive(true);
		if(gameDialog == null)
		{
			Transform trans = GameAssetLoad.LoadUI("UIPlayDialog",false).transform;
			Vector3 tempScale = trans.localScale;

			trans.parent = parentPanel;
			trans.localScale = tempScale;
			trans.localPosition = Vector3.zero;
		
			gameDialog = (GameDialog)trans.GetComponent(typeof(GameDialog));
			if(gameDialog == null)
			{
				Debug.LogError("* AddDialogState Error - Can't get [GameDialog]");
				return;
			}
		}
		else
		{
			gameDialog.gameObject.SetActive(true);
		}
		
		gameDialog.isStart = bStart;
		gameDialog.info = bStart ? storyDialog.startDialog 
							: storyDialog.endDialog;
		gameDialog.NewDialog();

		PlayMusic("story", true);
	}
	
	/// <summary>
	/// Builds the play panel and the help panel only on the first call. Later calls only hide the
	/// backdrop and leave music as it is.
	/// </summary>
	public void AddPlayState ()	
	{
		if(gamePlay == null)
		{
			Transform trans = null;
			Vector3 tempScale = Vector3.one;
			
			trans = GameAssetLoad.LoadUI("PanelGamePlay", true).transform;
			tempScale = trans.localScale;
			
			trans.parent = parentPanel;
			trans.localScale = tempScale;
			trans.localPosition = Vector3.zero;
			
			gamePlay = (GamePlay)trans.GetComponent(typeof(GamePlay));
			
			if(gamePlay == null)
			{
				Debug.LogError("* AddPlayState Error - Can't get [GamePlay]");
				return;
			}
			
			// Pressing the pause button sends a notification to this object's OnGamePause.
			gamePlay.buttonPause.SetClickNotification(this.gameObject,"OnGamePause");

			trans = GameAssetLoad.LoadUI("PanelHelp", true).transform;
			tempScale = trans.localScale;

			trans.parent = parentPanel;
			trans.localScale = tempScale;
			trans.localPosition = Vector3.zero;
			trans = null;
			
			// On master stages, no stage music is started here.
			if(!TableStageSetting.IsMaster())
				PlayMusic(setting.music, true);
		}
		
		goBG.SetActive(false);		
	}
	
	
	
	public void AddPauseState ()
	{
		goBG.SetActive(true);
		if(gamePause == null)
		{
            GameObject go = GameAssetLoad.LoadUI("UIPlayPause",false);
			Transform trans = go.transform;
			
			trans.parent = parentPanel;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
			
			gamePause = (GamePause)go.GetComponent(typeof(GamePause));
            if(gamePause == null)
				Debug.LogError("* AddPauseState Error - Can't get [gamePause]");
		}
        else {
            gamePause.gameObject.SetActive(true);
        }
        
	}	
		
	/// <summary>
	/// Created once per stage; OnGameOver also returns early once a fail or pass panel exists.
	/// </summary>
	public void AddFailState()
	{
		if(gameFail == null)
		{	
			GameObject go = GameAssetLoad.LoadUI("UIPlayFail",false);
			Transform trans = go.transform;
			
			trans.parent = parentPanel;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;

			gameFail = (GameFail)go.GetComponent(typeof(GameFail));

			// Passes true when GetRemainTime() is 0 or less, and false while time remains.
			gameFail.SetDieType(gamePlay.GetRemainTime()>0 ? false : true);
			
			if(gameFail == null)
			{
				Debug.LogError("* AddFailState Error - Can't get [gameFail]");
				return;
			}
			else
				PlayMusic("fail", false);
		}
	}
	
	/// <summary>
	/// Shows the success panel and, for non-mission stages, records progress.
	/// CacheData.isAdvanceStage is set only when the last reached stage moves past the current ID.
	/// </summary>
	public void AddPassState ()
	{
		if(gamePass == null)
		{
			GameObject go = GameAssetLoad.LoadUI("UIPlaySuccess",false);
			Transform trans = go.transform;
			
			trans.parent = parentPanel;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
			
			gamePass = (GamePass)go.GetComponent(typeof(GamePass));
			if(gamePass == null)
			{
				Debug.LogError("* AddPassState Error - Can't get [gamePass]");
				return;
			}
			
			PlayMusic("win", false);
		}
		
		//開啟下一關
		if(!TableStageSetting.IsMission())
		{
			int r = MemberProfile.AdvanceStage(ComponentStageInfo.activeID);
			if(r>0)
			{
				MemberProfile.server_last_stage = ComponentStageInfo.activeID;
				int lastStage = MemberProfile.GetLastStage();
				
				if(lastStage > ComponentStageInfo.activeID)
				{
					CacheData.isAdvanceStage = true;
					CacheData.lobbyNotification.Add(NotificationInfo.Create(MyTips.GetTip(7020),string.Empty));
					
					// ComponentStageInfo.activeID now points at the newly reached stage before it
					// is saved.
					ComponentStageInfo.activeID = lastStage;	
					//儲存
					GameSaveLoad.SaveLastStage();
				}
			}
		}
	}
	
	/// <summary>
	/// The mission result panel is loaded on every call and not stored. The stage result panel is
	/// created once.
	/// </summary>
	public void AddResultState()
	{
		goBG.SetActive(false);
		if(TableStageSetting.IsMission())
		{
			GameObject go = GameAssetLoad.LoadUI("UIPlayMissionResult",false);
			Transform trans = go.transform;
			
			trans.parent = parentPanel;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
		}
		else if(gameResult == null)
		{
			GameObject go = GameAssetLoad.LoadUI("UIPlayResult",false);
			Transform trans = go.transform;
			
			trans.parent = parentPanel;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
			
			gameResult = (GameResult)go.GetComponent(typeof(GameResult));
			
			if(gameResult == null)
				Debug.LogError("* AddResultState Error - Can't get [gameResult]");
		}
	}
	
	/// <summary>
	/// Looks up characters unlocked at the last reached stage and shows them only when there is at
	/// least one.
	/// </summary>
	public void CheckNewStuff ()
	{
		List<int> listNew = new List<int>();
		TableCharacter.GetNewOpen(MemberProfile.GetLastStage(),listNew);
		
		if(listNew.Count > 0)
			AddNewStuff(listNew, 0);
	}
	
	/// <summary>
	/// Type 0 adds role unlock entries and type 1 adds item entries; any other type adds nothing.
	/// The panel calls AddResultState on this object through eventReceiver and functionName.
	/// </summary>
	public void AddNewStuff (List<int> list, int type)
	{				
		if(gameNewStuff == null)
		{		
			GameObject go = GameAssetLoad.LoadUI("PanelNewStuff", false);
			Transform trans = go.transform;
			Vector3 tempScale = trans.localScale;
			
			gameNewStuff = (GameNewStuff)go.GetComponent(typeof(GameNewStuff));
			gameNewStuff.eventReceiver = this.gameObject;
			gameNewStuff.functionName = "AddResultState";
			
			trans.parent = parentPanel;
			trans.localPosition = new Vector3(0, 0, -60);
			trans.localScale = tempScale;
		}
		
		switch(type)
		{
		case 0:
			for(int i=0; i<list.Count; i++)
				gameNewStuff.SetRoleContent(list[i],"unlock");
			break;
		case 1:		
			for(int i=0; i<list.Count; i++)
				gameNewStuff.SetItemContent(list[i]);
            break;
		}
	}
	
	/// <summary>
	/// Type 0 follows the opening story: it goes to the start dialog unless the story was skipped
	/// or there is no dialog, and otherwise to play. Type 1 goes to the result.
	/// </summary>
	public void OnStoryEnd(int type, bool isSkip)
	{
		switch(type)
		{
		case 0:
			if(storyDialog.startDialog.Count > 0 && !isSkip)
				AddDialogState(true);
			else
			{
				StopMusic();
				AddPlayState();
			}
			break;
		case 1:
			{
				StopMusic();
				OnGameResult();
			}			
			break;
		}
	}
	
	/// <summary>
	/// Type 0 starts play. Type 1 plays the end story when its Length is above 1, and otherwise
	/// goes to the result.
	/// </summary>
	public void OnDialogEnd(int type)
	{
		switch(type)
		{
		case 0:
			AddPlayState();
			break;
			
		case 1:								
			if(storyDialog.endStory.Length>1)
				AddStoryState(false);
			else
				OnGameResult();
			break;
		}	
				
		
	}
		
	/// <summary>
	/// Paired with OnGameResume, which undoes each of these steps: backdrop, panel visibility and
	/// SetTimeStamp(1).
	/// </summary>
	public void OnGamePause (GameObject go)
	{
		AddPauseState();
		gamePlay.gameObject.SetActive(false);
		gamePlay.SetTimeStamp(0);
	}
	
	public void OnGameResume ()
	{
		goBG.SetActive(false);
		gamePause.gameObject.SetActive(false);
		gamePlay.gameObject.SetActive(true);
		gamePlay.SetTimeStamp(1);
	}
	
	/// <summary>
	/// Items are saved on every call, even a repeated one. Only the first fail (0) or pass (1)
	/// opens a panel. A pass also kills all enemies before the success panel appears.
	/// </summary>
	public void OnGameOver (int type)
	{
		GameSaveLoad.SaveOwnItem();		
		
		if(gameFail != null || gamePass != null)
			return;
		
		switch(type)
		{
		case 0:			
			AddFailState();
			gamePlay.gameObject.SetActive(false);
			break;
		case 1:
			EnemyAI.KillAll();
			
			AddPassState();
			gamePlay.GamePass();
			break;
		}
	}
	
	/// <summary>
	/// Without story data, or with the story option off, goes straight to the result. Otherwise the
	/// end dialog takes priority over the end story.
	/// </summary>
	public void OnGamePassEnd ()
	{	
		gamePlay.GameEnd();
		gamePlay.gameObject.SetActive(false);
		
		if(storyDialog == null || !GameOption.showStory)
			OnGameResult();
		else if(storyDialog.endDialog.Count > 0)
			AddDialogState(false);
		else if(storyDialog.endStory.Length > 1)
			AddStoryState(false);
		else
			OnGameResult();
	}
	
	/// <summary>
	/// When CheckNewStuff creates the new-stuff panel, that panel calls AddResultState later.
	/// Otherwise the result is shown here.
	/// </summary>
	public void OnGameResult ()
	{	
		StopMusic();
		
		if(CacheData.isAdvanceStage && !TableStageSetting.IsMission())
		{
			CheckNewStuff();
		}
		if(gameNewStuff == null)
			AddResultState();
	}
	
	/// <summary>
	/// Resets Time.timeScale to 1 first, so a paused or slowed time scale does not carry into the
	/// loading and lobby scenes.
	/// </summary>
	public void OnGameLeave (GameObject go)
	{	
		if(Time.timeScale!=1)
			Time.timeScale = 1;
		
		ManagerLoading.nextScene = "Scene_NewLobby";
		Application.LoadLevel("Scene_Loading");		
	}
		
	public void CameraShock()
	{
		CameraShock(1, 2, 44, 20);
	}

	public void CameraShock(float amplitude, float timeconst, float valueorg, int shocktimepersec)
	{
		camerashock.CameraShockEnable(amplitude, timeconst, valueorg, shocktimepersec);
	}
	
	/// <summary>
	/// Splits lootAmount across pickups, and any remainder gets an extra pickup. For example, 10
	/// loot with 3 pickups gives 3, 3, 3 and 1 (4 objects). With 2 loot and 5 pickups, the count
	/// drops to 2, each holding 1.
	/// </summary>
	public void CreateLootObject(string name, int id, int createCount, int lootAmount, Vector3 pos)
	{
		if(lootAmount < createCount)
			createCount = lootAmount;
		
		int model 	= lootAmount / createCount;
		int remain	= lootAmount % createCount;
		
		if(remain > 0)
			createCount += 1;
				
		GameObject[] goLoot = GameAssetLoad.LoadItem(name, createCount);
		
		for(int i=0; i<goLoot.Length; i++)
		{
			goLoot[i].transform.position = new Vector3(0, 500, 0);
			ComponentLoot c 		= (ComponentLoot)goLoot[i].GetComponent(typeof(ComponentLoot));
			
			if(i == goLoot.Length-1 && remain > 0)
				c.count = remain;
			else
				c.count = model;
			
			
			// The outer collider's x and z are set to the player's pickup range, or to 0.2 when
			// there is no player.
			float pickRange = PlayerAI.self != null ? PlayerAI.self.pickupRange : 0.2f;
			Vector3 colliderSize = c.outCollider.size;
			colliderSize.x = pickRange;
			c.outCollider.size = colliderSize;
			colliderSize = c.outCollider.size;
			colliderSize.z = pickRange;
			c.outCollider.size = colliderSize;
			c.id = id;
			
			
			BulletMove_Curve ac = (BulletMove_Curve)goLoot[i].AddComponent(typeof(BulletMove_Curve));
			Quaternion angle = Quaternion.Euler(0, Random.Range(0, 360), 0);
			// Each pickup flies from pos toward a random heading at 1.5 to 3 units away. That
			// target is kept inside the map and set to ground height.
			Vector3 pos2 = pos + angle * Vector3.forward * Random.Range(1.5f, 3.0f);
			pos2 = MapInfo.self.CorrectPosInMap(pos2,4);
			pos2.y = 0;
			ac.Init(pos, pos2, 8, 5);
		}
	}
		
	/// <summary>
	/// The icon's prefab scale is kept across the reparent, and it starts at a far local offset.
	/// </summary>
	public Transform CreateSmallIcon(string hintIcon)
	{
		GameObject go = GameAssetLoad.LoadUI("HintIcon_" + hintIcon,false);
		Transform trans = go.transform;
		Vector3 tempScale = trans.localScale;
		
		trans.parent = parentSmallIcon;
		trans.localPosition = new Vector3(4000, 5000,0);
		trans.localScale = tempScale;
		
		return trans;
	}
	
	/// <summary>
	/// Reuses an inactive hint with the same hintName when one exists. Otherwise it loads a new one
	/// and adds it to listStoneHint, so the pool grows only when every matching hint is active.
	/// </summary>
	public StoneHint CreateStoneHint(Vector3 pos, int count, string hintName, int plus)
	{
		StoneHint stoneHint = null;
		
		for(int i=0; i<listStoneHint.Count; i++)
		{
			if(!listStoneHint[i].gameObject.activeSelf && listStoneHint[i].hintName == hintName)
			{			
				stoneHint = listStoneHint[i];
				break;
			}
		}
		
		if(stoneHint == null)
		{
			GameObject go = GameAssetLoad.LoadUI("HintStone_" + hintName, false);
			stoneHint = (StoneHint)go.GetComponent(typeof(StoneHint));
			stoneHint.hintName = hintName;
			listStoneHint.Add(stoneHint);
		}
		
		
		stoneHint.Init(parentSmallIcon, pos, Global.TheCamera, count, plus);
		return stoneHint;
	}
	
}
