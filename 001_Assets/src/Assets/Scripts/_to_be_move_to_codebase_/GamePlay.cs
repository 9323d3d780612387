/*
 * Runs the in-game HUD for one stage and keeps the running totals of the run. Awake publishes the
 * instance through the static self, and OnDestroy clears it. Start creates the player and hands it
 * the HUD widgets. GameStart then starts the timer, enables enemy waves, sets up the progress bar
 * and shows equipment and trait notes. Update counts down and calls game over at zero, and
 * GamePass freezes the HUD. Gold, stone, gem and material totals are cached here; GamePause reads
 * the materials. A list of UTC tick stamps tracks play time minus slow motion. EditorSet wires the
 * fields by searching child object names.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections.Generic;
using LitJson;

[Serializable]
public class GamePlay : GameBase
{
	//================ Public Var 
	public UIButtonFunctionalIntegrate buttonRush 		= null;
	public UIButtonFunctionalIntegrate buttonSkill 		= null;
	public UIButtonFunctionalIntegrate buttonItem 		= null;
	public UIButtonFunctionalIntegrate[] buttonWeapon 	= new UIButtonFunctionalIntegrate[2];
	public UIButtonFunctionalIntegrate buttonPause 		= null;
	public UISprite spriteRushFill1						= null;
	public UISprite spriteRushFill2						= null;
	public UISprite spriteCharacterHp					= null;
	public UILabel labelTime 							= null;
	public UILabel labelGold 							= null;
	public UILabel labelStone 							= null;
	public GameObject goShield							= null;
	public EnemyHpShow enemyHpShow 						= null;
	public UITweener twCharacterHp						= null;
	public int totalKill 								= 0;
	public int bossKill									= 0;
	//--- King Progress ---
	public UISlider sliderProgress 						= null;
	public GameObject goKingProgress 					= null;
	public UISprite spriteKingProgressFill 				= null;
	private int orgProgress								= 0;  		//!< 總血量
	private int nowProgress 							= 0;
	private bool _isKing								= false;
	//---- User Caching ----
	private int cacheStone 								= 0;
	private int cacheGold 								= 0;
	private int cacheGem 								= 0;
	private Dictionary<int, int> cacheMaterial 			= new Dictionary<int, int>();
	//---- Timer ------
	public int timeShowDelay 							= 5;
	public MYTIME gameTime								= new MYTIME();
	private int timeShowCount;	
	//------------------
	private UITweener[] twButton						= new UITweener[4];
	/// <summary>
	/// Update runs only between GameStart (start) and GamePass (pass).
	/// </summary>
	private bool pass 									= false;
	private bool start 									= false;
	private PlayerAI playerAI							= null;
	private float remainTime							= 0;
	/// <summary>
	/// Holds the start tick from GameStart, slow-motion and measured durations in between, and the
	/// end tick from GamePass.
	/// </summary>
	private List<long> timeStamp 						= new List<long>();

	//--- Time ---
	public long slowTimeStart							= 0;		//!< 慢速時間
	public long slowTimeEnd								= 0;


	//!< GamePlay 對別人的引用
	[NonSerialized]
	public static GamePlay self;
	
	
	//================ Public Func 
	public virtual void Awake()
	{
		self = this;
		SetButtonOpen();
	}

	public virtual void Start()
	{
		// The stage setting's time seeds both the countdown and the label, shown until Update
		// first refreshes it.
		gameTime.Set_Block(NewManagerStage.self.setting.time);
		labelTime.text = string.Empty + NewManagerStage.self.setting.time;
    	playerAI = RoleCreate.Player( MemberProfile.useCharacter );         //产生玩家角色
		playerAI.pcw.buttonRush = buttonRush;
		playerAI.pcw.buttonSkill = buttonSkill;
		playerAI.pcw.buttonItem = buttonItem;
		playerAI.pcw.buttonWeapon = buttonWeapon;
		playerAI.pcw.goShield = goShield;               //護盾
		playerAI.pcw.spriteRushFill1 = spriteRushFill1;
		playerAI.pcw.spriteRushFill2 = spriteRushFill2;
		playerAI.pcw.spriteHp = spriteCharacterHp;
		playerAI.pcw.twCharacterHurt = twCharacterHp;
		playerAI.pcw.WidgetInit();
        NewManagerStage.self.followtransform.targetTransform = playerAI.transform;
		// Adding zero writes the cached totals into the labels.
		AddGold(0);
		AddStone(0);
		// Pause stays hidden until GameStart shows it and GamePass hides it again.
		buttonPause.SetVisible(false);
	}
	
	public virtual void Update()
	{
		if(pass || !start) return;
		//--- Timer ---
		remainTime = gameTime.GetRemain(Time.time);
		if(++timeShowCount > timeShowDelay)
		{
			labelTime.text = remainTime.ToString("000.00");
			timeShowCount = 0;
		}
		// Game over with 0 fires only when the remaining time is exactly zero.
		if(remainTime == 0) NewManagerStage.self.OnGameOver(0);
	}

	public virtual void OnDestroy()
	{
		spriteRushFill1 		= null;
		spriteRushFill2 		= null;
		spriteCharacterHp 		= null;
		spriteKingProgressFill 	= null;
		sliderProgress 			= null;
		enemyHpShow 			= null;
		self 					= null;
	}
	
	public virtual void OnDisable()
	{
		// The player AI is disabled and enabled along with this component.
		if(playerAI) playerAI.enabled = false;
	}

	public virtual void OnEnable()
	{
		if(playerAI) playerAI.enabled = true;
	}
	
	public virtual void OnApplicationPause( bool pause )
	{
		// On returning from an application pause during a running game, the stage opens its pause.
		if( !pause && start ) NewManagerStage.self.OnGamePause(null);
	}

	public virtual void SetButtonOpen()
	{
	}
	
	public virtual void DelTimeStamp()
	{	//!< 刪除最後一個時間錯 
		if(timeStamp.Count > 0) timeStamp.RemoveAt(timeStamp.Count - 1);
	}
	
	public virtual void SetTimeStamp(int type)
	{	//!< type = 0 : 設定時間戳  type = 1 : 紀錄時間長度
		// For type 1, an earlier type 0 call must have added an entry; the last start tick is then
		// replaced by the elapsed ticks since it.
		if(type == 0)
			timeStamp.Add(DateTime.UtcNow.Ticks);
		else
			timeStamp[timeStamp.Count-1] = DateTime.UtcNow.Ticks - timeStamp[timeStamp.Count-1];
	}
	
	public virtual void SetSlowTime(bool isStart)
	{
		if(isStart) // slow motion start
		{
			slowTimeStart = DateTime.UtcNow.Ticks;
		}
		else	//<! Slow motion end
		{
			// An end with no recorded start is ignored, and resetting to 0 makes a second end a
			// no-op.
			if(slowTimeStart > 0)
			{
				long duration = DateTime.UtcNow.Ticks - slowTimeStart;
				// Only 90% of the slow span is stored, so 1,000,000 ticks become 900,000.
				timeStamp.Add((long)(duration - (duration * 0.1f)));
				slowTimeStart = 0;
			}
		}
	}
	
	public virtual void PlayButtonTween(int index, bool forward)
	{
	}
	
	public virtual void GameStart()
	{
		start = true;
		gameTime.Start();
        ManagerEnemyWave.self.enabled = true;
		// King stages count down the kings' total HP; others fill up toward the total HP of
		// sergeants and soldiers, both scaled by weakScale.
		if(EnemyList.isKingStage)//kill 王
		{
			ProgressInit( true, EnemyList.GetAllKingHp(EnemyAI.weakScale) );
		}
		else//輕鬆砍
		{
			ProgressInit( false, EnemyList.GetAllSergeantHp(EnemyAI.weakScale) + EnemyList.GetAllSoliderHp(EnemyAI.weakScale) );
		}
		buttonPause.SetVisible(true);
		playerAI.pcw.SetNotification();
		List<NotificationInfo> list = new List<NotificationInfo>();
		playerAI.GetEquipHint(list);
		// With no equipment hints, trait notes show at once; otherwise the auto-use note gets this
		// object and "TraitNotification" as its callWhenZero target.
		if(list.Count == 0)
			TraitNotification();
		else
		{
			AutoItemNote auto = FSNotificationCenter.CreateAutoUseNotification(gameObject.transform); 
			auto.SetNoteList(list);
			auto.Active();
			auto.callWhenZero = gameObject;
			auto.functionName = "TraitNotification"; 
		}
		// First stamp: GetRemainTime treats this entry as the start of play.
		SetTimeStamp(0);
	}
	
	public virtual void ProgressInit(bool isKing, int amount)//--- King Progress ---
	{
		orgProgress = amount;
		_isKing = isKing;
		// An amount of 0 or less leaves both bars hidden, and SetProgress then does nothing.
		if(orgProgress > 0)
		{
			if(isKing)
			{
				goKingProgress.SetActive(true);
				spriteKingProgressFill.fillAmount = 1.0f;
				nowProgress = orgProgress;
			}
			else
			{
				sliderProgress.gameObject.SetActive(true);
				sliderProgress.sliderValue = 0;
				nowProgress = 0;
			}
		}
	}
	
	public virtual void SetProgress(int amount)
	{
		if(orgProgress <= 0) return;
		if(_isKing)
		{
			nowProgress -= amount;
			// parseFloat avoids integer division; for example, with 200 total and 50 damage the
			// fill is 150 / 200 = 0.75, clamped at 0 on overkill.
			spriteKingProgressFill.fillAmount = Mathf.Max(0, nowProgress / UnityBuiltins.parseFloat(orgProgress));
		}
		else
		{
			nowProgress += amount;
			// Rises from 0, for example 50 / 200 = 0.25; there is no clamp above 1.
			sliderProgress.sliderValue = Mathf.Max(0, nowProgress / UnityBuiltins.parseFloat(orgProgress));
		}
	}
	
	public virtual void TraitNotification()
	{
		List<NotificationInfo> list = new List<NotificationInfo>();
		playerAI.GetTraitNotification(list);
		if(list.Count > 0)
		{
			AutoItemNote auto = FSNotificationCenter.CreateTraitNotification(gameObject.transform); 
			auto.SetNoteList(list);
			auto.Active();
			SoundPlay.PlaySound("enemyWeak", false);
		}
	}
	
	/// <summary>
	/// Stops Update, removes player controls and fixes the label at the last remaining time. It
	/// then closes any open slow-motion span before the end stamp, so that span is counted.
	/// </summary>
	public virtual void GamePass()
	{
		pass = true;
		start = false;
		if(playerAI)
		{
            playerAI.canFire = false;
            playerAI.ShowWeapon(false);
            playerAI.pcw.ShowItemButton(false);
            playerAI.pcw.ShowSkillButton(false);
            playerAI.ReleaseJoystick();
		}
		labelTime.text = remainTime.ToString("000.00");
        buttonPause.SetVisible(false);
		SetSlowTime(false);
		SetTimeStamp(0);
	}

    public virtual void GameEnd()
    {
        if (playerAI != null ) playerAI.ActiveEffectRush(false);
    }	
	
	public virtual void SetHpFill(float fillAmount)
	{
		enemyHpShow.Show(fillAmount);
	}
	
	public virtual void AddStone(int count)
	{
		cacheStone+= count;
		labelStone.text = cacheStone.ToString();
	}
	
	public virtual int GetStone()
	{
		return cacheStone;
	}
	
	public virtual void AddGold(int count)
	{
		cacheGold+= count;
		labelGold.text = cacheGold.ToString();
	}
	
	public virtual int GetGold()
	{
		return cacheGold;
	}
	
	public virtual void AddGem(int count)
	{
		cacheGem += count;
	}
	
	public virtual int GetGem()
	{
		return cacheGem;
	}
	
	public virtual int GetRemainHp()
	{
		// Reads the HP of the first area entry of the player in PlayerAI.self, not the playerAI
		// field.
		return PlayerAI.self.baseAI.info_now.list_areainfo[0].hp;
	}

	public virtual float GetRemainTime()
	{
		Debug.Log("timeStamp Count = " + timeStamp.Count);
		Debug.Log("timeStamp[0] = " + timeStamp[0]);
		Debug.Log("timeStamp[timeStamp.Count-1] = " + timeStamp[timeStamp.Count-1]);
		// With stamps [start, d1, d2, end], the measured play time is end - start - d1 - d2. The
		// list must hold at least one entry or indexing throws. The returned value is remainTime
		// from the last Update, and duration is only logged.
		long duration = timeStamp[timeStamp.Count-1] - timeStamp[0];
		Debug.Log("duration time(before) ? " + duration);
		for(int i = 1; i < timeStamp.Count - 1; ++i) duration -= timeStamp[i];
		Debug.Log("duration time(after) ? " + duration);
		return remainTime;
	}
	
	public virtual void AddMaterial(int id, int count)
	{
		// Counts for the same id add up, so 2 then 3 gives 5.
		if(cacheMaterial.ContainsKey(id))
			cacheMaterial[id] = cacheMaterial[id] + count;
		else
			cacheMaterial.Add(id, count);
	}
	
	public virtual Dictionary<int, int> GetMaterial()//For GamePause
	{
		// Returns the live dictionary, so GamePause sees later additions.
		return cacheMaterial;
	}
	
	//!< Editor 使用 : 使用 Arrange Button 的時候會被調用
	public virtual void EditorSet()
	{
		//---- 指定元件 ----
		Transform go = null;
		Transform goTemp = null;
		// Reuses an existing EnemyHpShow or adds one, so it is never null below.
		enemyHpShow 		= (EnemyHpShow)this.gameObject.GetComponent(typeof(EnemyHpShow));
		if(enemyHpShow == null)
			enemyHpShow 	= (EnemyHpShow)this.gameObject.AddComponent(typeof(EnemyHpShow));
		
		// Only direct children are matched by exact name, with fixed sub-searches under some of
		// them. Unmatched names leave fields unchanged, and a later duplicate name overwrites an
		// earlier match.
		foreach(Transform child in this.transform)
		{
			string nameTemp = child.name;
			if(nameTemp == "BossHp") //<!King 進度條
			{
				// Hidden here so ProgressInit turns it on only for king stages.
				child.gameObject.SetActive(false);
				goKingProgress = child.gameObject;
				foreach(Transform children in child)
				{
					go = children;
					nameTemp = go.name;
					if(nameTemp == "FilledSprite")
						spriteKingProgressFill = (UISprite)go.GetComponent(typeof(UISprite));
				}
			}
			else if(nameTemp == "Button1_Wpn1")//<! Button 武器 0
			{
				buttonWeapon[0]		= ColdNGUITool.AddUIButtonFunctionalIntegrate(child.gameObject, null);
			}
			else if(nameTemp == "Button1_Wpn2")//<! Button 武器 1
			{
				buttonWeapon[1]		= ColdNGUITool.AddUIButtonFunctionalIntegrate(child.gameObject, null);
			}
			else if(nameTemp == "Button2_Flee")//<! Button 突刺
			{
				buttonRush			= ColdNGUITool.AddUIButtonFunctionalIntegrate(child.gameObject, null);
			}
			else if(nameTemp == "Button3_UseSkill")//<! Button Skill
			{
				buttonSkill			= ColdNGUITool.AddUIButtonFunctionalIntegrate(child.gameObject, null);
			}
			else if(nameTemp == "Button4_UseItem")//<! Button menu
			{
				buttonItem			= ColdNGUITool.AddUIButtonFunctionalIntegrate(child.gameObject, null);
			}
			else if(nameTemp == "Button_Pause")//<! Button menu
			{
				buttonPause			= ColdNGUITool.AddUIButtonFunctionalIntegrate(child.gameObject, null);
			}
			else if(nameTemp == "Player Infomation")
			{
				foreach(Transform children in child)
				{
					go = children;
					nameTemp = go.name;
					if(nameTemp == "Coin Bar")
					{
						foreach(Transform childrens in go)
						{
							goTemp = childrens;
							nameTemp = goTemp.name;
							if(nameTemp == "coinnum")
								labelGold		= (UILabel)goTemp.GetComponent(typeof(UILabel));
						}
					}
					else if(nameTemp == "Flee Bar")
					{
						foreach(Transform childrens in go)
						{
							goTemp = childrens;
							nameTemp = goTemp.name;
							if(nameTemp == "FilledSprite")
								spriteRushFill1 = (UISprite)goTemp.GetComponent(typeof(UISprite));
							else if(nameTemp == "FilledSprite - skill")
								spriteRushFill2 = (UISprite)goTemp.GetComponent(typeof(UISprite));
						}
					}
					else if(nameTemp == "HerosHeart")
					{
						twCharacterHp = (UITweener)go.GetComponent(typeof(UITweener));
						// The hurt tween starts off; it is passed to the player as
						// twCharacterHurt.
						twCharacterHp.enabled = false;
						foreach(Transform childrens in go)
						{
							goTemp = childrens;
							nameTemp = goTemp.name;
							if(nameTemp == "spritefill")
								spriteCharacterHp = (UISprite)goTemp.GetComponent(typeof(UISprite));
						}
					}						
					else if(nameTemp == "magicstone")
					{
						foreach(Transform childrens in go)
						{
							goTemp = childrens;
							nameTemp = goTemp.name;
							if(nameTemp == "stone0q")
								labelStone		= (UILabel)goTemp.GetComponent(typeof(UILabel));
						}
					}
					else if(nameTemp == "Shield")
						goShield = go.gameObject;
				}
			}
			else if(nameTemp == "SEnemyHp")
			{
				enemyHpShow.goHp = child.gameObject;
				// Starts hidden; EnemyHpShow gets the object and its fill sprite to show it when
				// needed.
				child.gameObject.SetActive(false);
				foreach(Transform children in child)
				{
					go = children;
					nameTemp = go.name;
					if(nameTemp == "FilledSprite")
						enemyHpShow.spriteHp = (UISprite)go.GetComponent(typeof(UISprite));
				}
			}
			else if(nameTemp == "Timer")
			{
				foreach(Transform children in child)
				{
					go = children;
					nameTemp = go.name;
					if(nameTemp == "timenum")
						labelTime		= (UILabel)go.GetComponent(typeof(UILabel));
				}
			}
		}
		//===================
	}
}
