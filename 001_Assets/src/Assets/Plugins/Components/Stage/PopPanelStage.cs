/*
 * Shows one stage's details in a pop-up panel and works out the strength that entering it costs,
 * from the stage table, the player's choice of master (elite) mode and any running discount event.
 * UpdateStage fills the panel from ComponentStageInfo.activeID and writes the cost into the shared
 * CacheData.cost_stg, which CheckActivity then discounts and OnClickStart checks. Online, starting
 * sends a StageChallenge request, and the static OnReceiveStageChallenge deducts strength, stores
 * the loot totals in StageLoot and loads the loading scene. The master choice is kept per stage in
 * CacheData.listChooseMasterStage and TableStageSetting.currentType, so it survives reopening the
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

[System.Serializable]
public class PopPanelStage : BasePopPanel
{
	public UILabel labelSubStage; // 스테이지 설명
	public UILabel labelBtnStg; // 스테이지 진입에 필요한 소모 기력 표시
	public UILabel labelTitleSuggestLv; // '권장 레벨' 타이틀
	public UILabel labelSuggestLv; // 권장 레벨
	public UILabel labelTitleSuggestWpn; // '권장 무기' 타이틀
	public UILabel labelSuggestWpn; // 권장 무기
	
	public UILabel labelEventTitle; // 이벤트 타이틀
	public UILabel labelEventContent; // 이벤트 내용

	// 재료
	public UILabel labelSubMat; // 획득 재료 '타이틀'
	public UILabel[] labelMat = new UILabel[7]; // 재료의 레벨 및 코인획득량
	public UISprite[] spriteMat = new UISprite[7]; // 재료 이미지
	public GameObject[] goMat = new GameObject[7]; // 재료의 GameObject ( SetActive )
	
	public UILabel labelTop; // 참가자 순위/ 친구 / 스테이지 정보  상단 텍스트
	public UILabel labelBtnStart; // '시작' 버튼 텍스트
	public UILabel labelBtnPrepare; // '준비' 버튼 텍스트

	public UISprite[] spriteStar = new UISprite[3]; // 별 아이콘 이미지
	
	// 마스터 난이도 선택 관련
	public BoxCollider colliderBtnMaster; // 버튼 중복 입력 차단용 BoxCollider
	public UILabel labelTitleMasterProgress; // Elite 레벨 타이틀
	public UILabel labelMasterProgress; // Elite 레벨 진행정도
	public UISprite spriteMaster; // Elite 스프라이트
	public UISprite spriteMasterProgress; // Elite 개방 진행도
	public UISprite spriteBtnMasterOn;	// Elite 버튼 On
	public UISprite spriteBtnMasterOff;	// Elite 버튼 Off
	public UISprite spriteMasterLock; // Elite 개방 Lock 도형
	public ParticleSystem particleMaster; // Elite On 파티클
	public GameObject goMasterProgress; // Elite 진행도 표시 Obj;
	/// <summary>
	/// Holds the label's original scale, taken in Awake, so UpdateStage can restore it through
	/// FSTool.ResetLabelSize before writing a new percentage.
	/// </summary>
	private Vector3 sizeLabelMasterProgress = Vector3.one;
	
	public UIButtonFunctionalIntegrate buttonStart; // 시작
	public ParticleSystem particleStart; // 시작 버튼에 Button Move가 있을때 사용할 파티클
	
	public UICheckbox cbWT; // 지난주 순위
	public UICheckbox cbFT; // 친구 순위
	public UICheckbox cbStageInfo; // 스테이지 정보
	
	public UITop uiTop; // 순위,친구 표시 UI
	
	public GameObject goStageInfo; // 스테이지 정보 UI
	
	private TweenFadeIn panelTweenFadeIn; // 이펙트
	
	[System.NonSerialized]
	public static PopPanelStage self; // 인스턴스 변수
	
	// 서버간 지연시간때문에 개방시 부가기능 대기를 위한 변수
	[System.NonSerialized]
	public static int newMaster = 101001;
	
	// 참가자 정보 저장용 정렬해쉬
	private Hashtable listComFriend = new Hashtable();
	
	private int page; // 친구 순위 페이징

	/// <summary>
	/// The table's base strength cost for the current stage, before master doubling and discounts;
	/// OnClickMaster rebuilds CacheData.cost_stg from this so a discount is never applied twice.
	/// </summary>
	private int stageCostStg; // 스테이지에 요구되는 소모 기력
	
	private CalculateCountDown ccdCheckEventUpdate; // 기력이 없을 때 데이터 갱신 주기 간격

	/// <summary>
	/// Count of loot entries for the stage; it is also the slot index of the extra master-only loot
	/// icon that OnClickMaster shows or hides.
	/// </summary>
	private int matCount; // 스테이지의 획득 재료 개수
	
	public override void Awake()
	{
		base.Awake();
		
		self = this; // 인스턴스 할당

		labelSubMat.text = MyTips.GetTip(1009); // 획득재료
		labelTitleSuggestLv.text = MyTips.GetTip(1008); // 권장레벨
		labelTitleSuggestWpn.text = MyTips.GetTip(1057); // 권장무기
		labelTitleMasterProgress.text = MyTips.GetTip(1058); // 진행정도
		labelBtnStart.text = MyTips.GetTip(6005);	// 준비 / 강행
		labelBtnPrepare.text = MyTips.GetTip(1002); // 준비
		labelEventTitle.text = MyTips.GetTip(1063); // 현재 이벤트
		
		buttonStart.EnableButton( true );
		
		cbWT.onStateChange = OnStateChangeWT;
		cbFT.onStateChange = OnStateChangeFT;
		cbStageInfo.onStateChange = OnStateChangeStageInfo;

		// Vector3.one is the field's initial value, so the scale is read from the label only while
		// the field still holds that value.
		if (sizeLabelMasterProgress.Equals(Vector3.one) == true)
			sizeLabelMasterProgress = labelMasterProgress.cachedTransform.localScale;
		
		panelTweenFadeIn = (TweenFadeIn)GetComponent(typeof(TweenFadeIn));
		
		// Both discount events recheck the cost display when they end; the matching DelEvent calls
		// in OnDestroy remove these handlers.
		FSActivity.AddEvent(FSActivity.DISCOUNT_STAGE_STG, OnActivityFinished);
		FSActivity.AddEvent(FSActivity.DISCOUNT_MASTER_STG, OnActivityFinished);
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		
		panelTweenFadeIn.Reset();
		
		// Runs on every enable, so the panel always reflects the currently active stage and
		// recomputes CacheData.cost_stg from scratch.
		UpdateStage( ComponentStageInfo.activeID );

		CheckServerDataUpdate();
		
		// 스테이지 정보 창이 아니면 순위 표시
		if(!goStageInfo.activeSelf)
			uiTop.ShowRank( ComponentStageInfo.activeID );
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		
		for (int i=0, max=spriteMat.Length; i < max; i++)
			spriteMat = null;
		for (int i=0, max=spriteStar.Length; i < max; i++)
			spriteStar[i] = null;
		spriteStar = null;
		
		particleMaster = null;
		particleStart = null;
		
		spriteMaster = null;
		spriteBtnMasterOn = null;
		spriteBtnMasterOff = null;
		spriteMasterLock = null;

		
		FSActivity.DelEvent(FSActivity.DISCOUNT_STAGE_STG, OnActivityFinished);
		FSActivity.DelEvent(FSActivity.DISCOUNT_MASTER_STG, OnActivityFinished);
	}

	public virtual void CheckServerDataUpdate()
	{
		// Only acts when the player cannot afford the stage; the countdown is created once and
		// kept in ccdCheckEventUpdate for later openings.
		if (MemberProfile.strength < CacheData.cost_stg)
		{
			if (ccdCheckEventUpdate == null)
				ccdCheckEventUpdate = CalculateCountDown.Get("DelayCheckEventUpdate",true,false,false,null,string.Empty);
			
			// The 15-second countdown start, the pause-time reset and the lobby resume call happen
			// only while the countdown component is disabled.
			if(ccdCheckEventUpdate.enabled == false)
			{
				ccdCheckEventUpdate.StartCountDown(0,15f);
				ManagerLobby.self.pauseTime = new System.DateTime(System.DateTime.MinValue.Ticks);
				ManagerLobby.self.OnApplicationPause(false);
			}
		}
	}

	public virtual void OnClickStart( GameObject go )
	{
		// 플레이에 필요한 기력을 보유하지 못했다면 경고창 출력
		if( MemberProfile.strength < CacheData.cost_stg )
		{
			// The alert reports the pressed button by calling OnClickStgAlert on this GameObject
			// by name, so renaming that method breaks the callback.
			PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7043), MyTips.GetTip(7040), 
				gameObject, "OnClickStgAlert", new string[]{ MyTips.GetTip(10001), MyTips.GetTip(3025) } );
		}
		// 충분하다면 스테이지 씬으로 이동
		else
		{
			// Set before both paths so the loading scene knows which scene to open next.
			ManagerLoading.nextScene = "Scene_Stage";

			if (MyGameSetting.isOnline) // 서버를 이용하는 모드라면
			{
				Hashtable sendData = new Hashtable();
				Hashtable data = new Hashtable();
				
				sendData.Add("token", MemberProfile.token);
				data.Add("stage_f_id", ComponentStageInfo.activeID);
				data.Add("role_f_id", MemberProfile.useCharacter);
				data.Add("weapon_f_id", MyCharacterInfo.current.GetEquipWeapon());
				// Master mode is sent as the string "1" or "0" from TableStageSetting.currentType.
				data.Add("master", TableStageSetting.currentType == 1 ? "1" : "0");
				sendData.Add("data", data);
				
				// Strength is not deducted here; OnReceiveStageChallenge deducts it once the
				// server replies.
				ServerCommunicate.CreateCommunicate("StageChallenge", ServerCommunicate.URL.StageChallenge, sendData,
				                                    OnReceiveStageChallenge);
				ManagerWaitReceive.Show(transform,"Camera","WaitReceive",WaitReceiveLayerOption.assign);
			}
			else // 서버 모드가 아니라면
			{
				// 기력 소모
				CacheData.CostStrength( TableStageSetting.GetData(ComponentStageInfo.activeID).strength );
				Application.LoadLevel("Scene_Loading");
			}
		}
	}

	/// <summary>
	/// Button 0 is the first of the two alert buttons; any other button just closes the alert.
	/// </summary>
	public virtual void OnClickStgAlert(int btn)
	{
		if( btn == 0 ) PopPanelStrengthShop.Active();
	}
	
	// 준비 버튼 눌렀을 때
	public virtual void OnClickPrepare( GameObject go )
	{
		// 대금 지불 방식 팝업 호출
		PopPanelPrepare.Active();
	}
	
	// 마스터 버튼 눌렀을 때
	public virtual void OnClickMaster( GameObject go )
	{
		UITweener tweener = spriteBtnMasterOn.GetComponent(typeof(UITweener)) as UITweener;
		
		// 마스터 상태라면
		if( TableStageSetting.IsMaster() )
		{
			// 일반 스테이지로 설정
			TableStageSetting.currentType = 0;
			CacheData.cost_stg = stageCostStg;
			particleMaster.Stop();
			
			// 마스터 전용 스테이지 목록에서 제외
			CacheData.listChooseMasterStage.Remove(ComponentStageInfo.activeID);

			// Hides the extra master loot slot that UpdateStage or an earlier toggle placed right
			// after the regular loot.
			goMat[matCount].SetActive(false);
			
			tweener.Reset();
		}
		// 일반 상태라면
		else
		{
			// Plays the On tween only from its start position, so a tween already under way is not
			// restarted.
			if (Mathf.Approximately(tweener.tweenFactor, 0f))
				tweener.Play(true);
			
			spriteBtnMasterOn.enabled = true;
			
			// 마스터 스테이지로 설정
			TableStageSetting.currentType = 1;
			// Master mode costs twice the base, e.g. base 6 becomes 12, before CheckActivity
			// applies any master discount.
			CacheData.cost_stg = stageCostStg * 2;
			particleMaster.Play();

			// 마스터 스테이지 목록에 저장
			if(!CacheData.listChooseMasterStage.Contains(ComponentStageInfo.activeID))
				CacheData.listChooseMasterStage.Add(ComponentStageInfo.activeID);

			goMat[matCount].SetActive(true);
			FSTool.SetIcon(spriteMat[matCount], "Loot", "Loot_1001");
			labelMat[matCount].enabled = false;
		}
		
		CheckActivity();
		
		// 소모기력 갱신
		labelBtnStg.text = CacheData.cost_stg.ToString();
	}
	
	// 순위 표시
	public virtual void OnStateChangeWT(bool state)
	{
		// The weekly and friend rank views share one uiTop and differ only in isFriend and the
		// header text.
		uiTop.gameObject.SetActive(state);
		
		if(state == true)
		{
			uiTop.isFriend = false;
			uiTop.ShowRank(ComponentStageInfo.activeID);
			
			labelTop.text = MyTips.GetTip(1005);
		}
	}
	
	// 친구 순위 표시
	public virtual void OnStateChangeFT(bool state)
	{
		uiTop.gameObject.SetActive(state);
		
		if(state == true)
		{
			uiTop.isFriend = true;
			uiTop.ShowRank(ComponentStageInfo.activeID);
			
			labelTop.text = MyTips.GetTip(1006);
		}
	}
	
	// 스테이지 정보 표시
	public virtual void OnStateChangeStageInfo(bool state)
	{
		goStageInfo.SetActive(state);
		labelTop.text = string.Empty;
	}
	
	public virtual void UpdateStage(int id)
	{
		TableStageSetting tableStageSetting = TableStageSetting.GetData(id);
		TableStageDescription tableStageDescription = TableStageDescription.GetData(id);
		
		stageCostStg = tableStageSetting.strength;
		// Resets the shared cost to the base value; the master doubling and CheckActivity further
		// down adjust it in that order.
		CacheData.cost_stg = stageCostStg;

		labelSub.text = tableStageDescription.strSub;
		labelSubStage.text = tableStageDescription.strDesc;
		labelSuggestLv.text = "Lv " + tableStageDescription.strSuggestLv;
		labelSuggestWpn.text = tableStageDescription.strSuggestWeapon;

		// Start is enabled only for stages up to the last one the player has reached.
		buttonStart.EnableButton( MemberProfile.GetLastStage() >= id );
		
		bool showMaster = false;
		bool accessMaster = false;
		bool isMaster = false;
		
		// isStage needs the player's level to be strictly above the stage's index, isMaster only
		// at or above it; with level 3 on a stage of index 3, master is open but progress shows
		// exp/masterExp instead of 100%.
		bool isStage = MemberProfile.lv > TableStageSetting.GetIndex( id );

		int lastStage = MemberProfile.GetLastStage();

		// 현재 진행한 스테이지가 아니면
		if(lastStage != id) accessMaster = true; // 마스터에 진입가능
		// 현재 스테이지라도 최대 스테이지이고 서버상에도 최대 단계를 보유했다면 진입가능
		else
		{
			if(lastStage == GameConst.maxStage)
				if(MemberProfile.server_last_stage == GameConst.maxStage) accessMaster = true;
		}

		// 현 스테이지보다 난이도 인덱스가 낮거나 같으면 마스터 개방
		isMaster = (MemberProfile.lv >= TableStageSetting.GetIndex( id ));
		
		showMaster = accessMaster;
		
		if(showMaster) showMaster = isMaster;
		
		goMasterProgress.SetActive(true);
		
		// 엘리트 개방에 따른 스프라이트 교체
		spriteMaster.spriteName = isStage ? "EliteMedalOn" : "EliteMedalOff";

		// currentType is cleared first and set back to 1 only if this stage is in
		// listChooseMasterStage, so the master choice is restored per stage.
		TableStageSetting.currentType = 0;
		UITweener tweener = spriteBtnMasterOn.GetComponent(typeof(UITweener)) as UITweener;
		
		if(CacheData.listChooseMasterStage.Contains(id))
		{
			TableStageSetting.currentType = 1;
			CacheData.cost_stg = CacheData.cost_stg * 2;
			particleMaster.Play();
			
			spriteBtnMasterOn.enabled = true;
			if (Mathf.Approximately(tweener.tweenFactor, 0f))
				tweener.Play(true);
		}
		else
		{
			tweener.Reset(); // On을 우선 표시
			
			spriteBtnMasterOn.enabled = false;
			particleMaster.Stop();
		}
		
		if(showMaster)
		{
			// 기본 사이즈로 리셋
			FSTool.ResetLabelSize(labelMasterProgress, sizeLabelMasterProgress);
			
			if(isStage)
			{
				labelMasterProgress.text = "100%";
				spriteMasterProgress.fillAmount = 1f;
			}
			else if(showMaster)
			{
				// Progress is the player's exp over the stage's masterExp, e.g. 300 of 1200 fills
				// a quarter of the bar.
				spriteMasterProgress.fillAmount = (float)MemberProfile.exp / tableStageSetting.masterExp;
				labelMasterProgress.text = FSTool.GetLabelPercentage(spriteMasterProgress.fillAmount);
			}
		}
		else
		{
			spriteMasterProgress.fillAmount = 0f;
			labelMasterProgress.text = "0%";
		}
		
		UITweener[] tweens = spriteMasterLock.gameObject.GetComponents<UITweener>();
		
		// newMaster names the stage whose unlock animation should play; it is set to -1 afterwards
		// so the animation plays once, and the master button stays unclickable until the
		// TweenPosition finishes.
		if(newMaster == id && showMaster != false)
		{
			colliderBtnMaster.enabled = false;
			spriteMasterLock.enabled = true;
			
			for(int i=0,max=tweens.Length; i<max; i++)
			{
				tweens[i].Reset();
				tweens[i].enabled = true;
				
				if(tweens[i] as TweenPosition != null)
					tweens[i].onFinished = OnTweenFinishedForMasterLock;
			}
			newMaster = -1;
		}
		else
		{
			if(showMaster == false)
			{
				// When master is not shown, every lock tween is put back to its first frame and
				// stopped, leaving the lock drawn in its resting place.
				for(int i=0, max=tweens.Length; i<max; i++)
				{
					tweens[i].Reset();
					tweens[i].Sample(0, false);
					tweens[i].enabled = false;
				}
			}
			
			spriteMasterLock.enabled = !showMaster;
			colliderBtnMaster.enabled = showMaster;
			
		}

		int index = 0;
		// Each loot id packs a level and an icon: 10023 gives the label "Lv4" (3 + 1) and the icon
		// "Loot_1002".
		matCount = tableStageDescription.lootID.Length;

		for (index = 0; index < tableStageDescription.lootID.Length; index++)
		{
			goMat[index].SetActive(true);
			labelMat[index].text = "Lv" + (tableStageDescription.lootID[index] % 10 + 1);
			FSTool.SetIcon(spriteMat[index], "Loot", "Loot_" + tableStageDescription.lootID[index] / 10);

			labelMat[index].enabled = (tableStageDescription.lootID[index] == 13100) ? false : true;
		}

		// In master mode one more slot after the regular loot shows the master loot icon without a
		// level label; any slots left over are hidden by the next loop.
		if (TableStageSetting.IsMaster() == true)
		{
			goMat[index].SetActive(true);
			FSTool.SetIcon(spriteMat[index], "Loot", "Loot_1001");
			labelMat[index].enabled = false;
			index ++;
		}
		
		for ( ; index < goMat.Length; index++)
			goMat[index].SetActive(false);
		
		// A stage with no record, or a value that is not StageData, yields null and shows all
		// empty stars.
		StageData stageData = MemberProfile.stageData[id] as StageData;
		
		// 스테이지 기록이 있다면
		if ( stageData != null)
		{
			// The first star slots up to the recorded count get the filled sprite and the rest get
			// the empty one, e.g. 2 stars give filled, filled, empty.
			for (index = 0; index < stageData.star; index++)
				spriteStar[index].spriteName = "star1";
			
			for (index = stageData.star; index < spriteStar.Length; index++)
				spriteStar[index].spriteName = "star0";
		}
		// 없다면
		else
		{
			for (index = 0; index < spriteStar.Length; index++)
				spriteStar[index].spriteName = "star0";
		}

		// Runs after the master doubling so the discount applies to the final cost.
		CheckActivity();

		// 소모기력 갱신
		labelBtnStg.text = CacheData.cost_stg.ToString();
	}
	
	public virtual void OnTweenFinishedForMasterLock(UITweener tween)
	{
		// Runs when the lock's position tween ends, hiding the lock and making the master button
		// clickable.
		spriteMasterLock.enabled = false;
		colliderBtnMaster.enabled = true;
	}

	public virtual void CheckActivity()
	{
		ComponentStageInfo csInfo = ComponentStageInfo.current;
		
		if (csInfo.HaveActivity() == true)
		{
			labelEventTitle.enabled = true;
			labelEventContent.enabled = true;
			
			// 스테이지 기력 할인
			if (csInfo.discount_stage_stg < 100 && TableStageSetting.IsStage() == true)
			{
				// The value is the percentage still paid, with integer division, e.g. cost 12 at
				// 75 gives 9 and the label shows 25; cost 5 at 75 gives 3.
				CacheData.cost_stg = CacheData.cost_stg * csInfo.discount_stage_stg / 100;
				labelEventContent.text = ColdText.Combine(MyTips.GetTip(1062), 100 - csInfo.discount_stage_stg);
			}
			// 마스터 기력 할인
			else if (csInfo.discount_master_stg < 100 && TableStageSetting.IsMaster() == true)
			{
				CacheData.cost_stg = CacheData.cost_stg * csInfo.discount_master_stg / 100;
				labelEventContent.text = ColdText.Combine(MyTips.GetTip(1062), 100 - csInfo.discount_master_stg);
			}
			// 드랍율 버프
			else if (csInfo.HaveBonus(false) == true)
			{
				labelEventContent.text = string.Empty;
				if (0 <  csInfo.bonus[(int)CategoryDrop.Coin]) labelEventContent.text = MyTips.GetTip(1061) + ", ";
				if (0 <  csInfo.bonus[(int)CategoryDrop.ExpGrowth]) labelEventContent.text += MyTips.GetTip(1065) + ", ";
				if (0 <  csInfo.bonus[(int)CategoryDrop.ExpHero]) labelEventContent.text += MyTips.GetTip(1064) + ", ";
				
				// Strips the trailing ", " left by the last bonus entry; the length check covers
				// the case where no bonus value is above zero and the text stays empty.
				if (labelEventContent.text.Length >= 2)
					labelEventContent.text = labelEventContent.text.Substring(0, labelEventContent.text.Length - 2);
			}

			else
			{
				labelEventTitle.enabled = false;
				labelEventContent.enabled = false;
			}
		}
		else
		{
			labelEventTitle.enabled = false;
			labelEventContent.enabled = false;
		}
	}
	
	/// <summary>
	/// Fired when a discount event ends; CheckActivity updates the event labels, but the cost shown
	/// on the button is only rewritten by UpdateStage or OnClickMaster.
	/// </summary>
	public virtual void OnActivityFinished( CalculateCountDown ccd )
	{
		CheckActivity();
	}
	
	/// <summary>
	/// self is set only in Awake, so the last line relies on the load having created the panel.
	/// </summary>
	public new static void Active()
	{
		// 인스턴스가 없다면
		if ( self == null )
		{
			// 리소스 로드
			GameAssetLoad.LoadUI( "PopPanelStage", false );
		}
		
		self.gameObject.SetActive(true);
	}
	
	public static void OnReceiveStageChallenge(string data)
	{
		ManagerWaitReceive.Hide("Camera");
		
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>( data );
		
		// 성공시
		if(jsonData["result"].ToString() == "1")//1 : success0 : fail
		{
			// 기력 소모
			int costStg = CacheData.cost_stg;

			// 마스터 소모기력
			if (TableStageSetting.IsMaster() == true)
				costStg /= 2;
			
			CacheData.CostStrength(costStg);

			try
			{
				IDictionary data1 = jsonData["data"] as IDictionary;
				JsonData data3 = null;

				if (data1.Contains("boss_loot"))
				{
					data3 = jsonData["data"]["boss_loot"];

					// Each loot object maps an id string to an amount string; both are parsed to
					// int and stored in StageLoot per enemy tier.
					foreach (KeyValuePair<string, JsonData> pair in data3)
					{
						StageLoot.SetKingAmount(int.Parse(pair.Key.ToString()), int.Parse(data3[pair.Key].ToString()));
					}
				}

				if (data1.Contains("elite_loot"))
				{
					data3 = jsonData["data"]["elite_loot"];
					
					foreach (KeyValuePair<string, JsonData> pair in data3)
					{
						StageLoot.SetSergeantAmount(int.Parse(pair.Key.ToString()), int.Parse(data3[pair.Key].ToString()));
					}
				}

				if (data1.Contains("minion_loot"))
				{
					data3 = jsonData["data"]["minion_loot"];
					
					foreach (KeyValuePair<string, JsonData> pair in data3)
					{
						StageLoot.SetSoliderAmount(int.Parse(pair.Key.ToString()), int.Parse(data3[pair.Key].ToString()));
					}
				}

				StageLoot.SetTotal(StageLoot.GOLD, int.Parse(jsonData["data"]["money"].ToString()));
				StageLoot.SetTotal(StageLoot.EXP, int.Parse(jsonData["data"]["role_exp"].ToString()));
				StageLoot.SetTotal(StageLoot.GEM, int.Parse(jsonData["data"]["diamond"].ToString()));
			}
			catch(System.Collections.Generic.KeyNotFoundException e)
			{
				UnityEngine.Debug.LogWarning("msg = " + e.Message);
				UnityEngine.Debug.LogWarning("track = " + e.StackTrace);
			}
			
			Application.LoadLevel("Scene_Loading");
		}	
	}
}
