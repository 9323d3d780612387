/*
 * Runs the pre-battle preparation panel. It shows the current hero, that hero's skill, weapon,
 * item, trait and shield slots, and starts a stage or mission. Awake registers the single static
 * instance and the activity callbacks, and OnDestroy removes those callbacks. OnEnable refreshes
 * the panel from MemberProfile and MyCharacterInfo.current; the hero part is rebuilt only when
 * isUpdateHero is set. Clicking a slot opens the matching shop and closes this panel. OnClickStart
 * either charges strength locally and loads the loading scene, or sends server requests whose
 * static callbacks charge strength and load the scene once the server confirms.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PopPanelPrepare : BasePopPanel
{
	/// <summary>
	/// These labels are the panel's bound UI elements. Awake fills the static captions from tip
	/// ids, and the Update methods fill the values.
	/// </summary>
	public	UILabel				labelExpSub;
	public	UILabel				labelExp;
	
	public	UILabel				labelHeroLv;
	public	UILabel				labelHeroName;
	public	UISprite			fillSpriteExp;
	
	public	UISprite			spriteProfession;
	public	UISprite			spriteProfessionBG;
	public	UITexture			textureHero;
	public	UILabel				labelBtnChangeHero;
	public	UILabel				labelSkillSub;
	public	UILabel				labelSkillLv;
	public	UISprite			spriteSkillIcon;
	public	UISprite			spriteSkillNew;

	/// <summary>
	/// The weapon arrays are indexed by weapon slot. UpdateWeapon walks info.equipWeapon with the
	/// same index, so these arrays must be at least that long.
	/// </summary>
	public	UILabel[]			labelWeaponSub = new UILabel[2];
	public	UILabel[]			labelWeaponLv = new UILabel[2];
	public	UISprite[]			spriteWeaponNew = new UISprite[2];
	public	UISprite[]			spriteWeaponIcon = new UISprite[2];

	public	UILabel				labelManualItemSub;
	public	UILabel				labelManualItemCount;
	public	UISprite			spriteManualItemIcon;
	public	GameObject			goManualItemAdd;
	public	UILabel				labelAutoItemSub;
	/// <summary>
	/// Equipped auto items are written into these slots in the order they are found in
	/// MemberProfile.item. UpdateItem then hides any slots left over.
	/// </summary>
	public	ComSlot[]			comSlotAutoItem = new ComSlot[4];
	public	UILabel				labelTraitSub;
	public	UILabel				labelBtnReset;
	/// <summary>
	/// There is one slot per entry in TableTraitOpen.slotType, and UpdateTrait fills them by the
	/// same index.
	/// </summary>
	public	ComTraitSlot[]		comTraitSlot = new ComTraitSlot[9];
	public	UIButtonFunctionalIntegrate	bfiResetTrait;

	public	UISprite			spriteShield;
	public	GameObject			go_shield_add;
	/// <summary>
	/// Each index is a separate sale badge. Index 0 and index 1 share the weapon discount state, 2
	/// is props, 3 is role, and 4 is trait slots or trait reset.
	/// </summary>
	public	UISprite[]			sprite_sale;

	[System.NonSerialized]
	public	static	PopPanelPrepare	self		= null;
	
	[HideInInspector]
	public	bool				isUpdateHero	= true;

	private	int					strength;
	/// <summary>
	/// True for the first skill click after each enable. OnClickSkill passes it to PopPanelSkill
	/// and then clears it.
	/// </summary>
	private	bool				skillCheckForce = true;
	/// <summary>
	/// Holds a percentage. A value of 100 or more means no discount applies to the reset price.
	/// </summary>
	private	int					discount_reset_trait;
	/// <summary>
	/// Worked out in OnClickReset and charged later in OnResetTraitAlertMessage, so the dialog's
	/// answer uses the price computed when it opened.
	/// </summary>
	private	int					reset_trait_price;
	/// <summary>
	/// Kept so that OnActivityTraitResetFinished can rewrite the prices while this dialog is still
	/// showing.
	/// </summary>
	private	PopPanelAlertMessage panel_trait_reset;
	
	public override void Awake ()
	{
		base.Awake();
		self			= this;
		isUpdateHero	= true;
		
		labelSub.text			= MyTips.GetTip(1002);
		labelExpSub.text		= MyTips.GetTip(5011);
		labelBtnChangeHero.text	= MyTips.GetTip(5012);
		labelManualItemSub.text	= MyTips.GetTip(5017);
		labelAutoItemSub.text	= MyTips.GetTip(5018);
		
		labelWeaponSub[0].text	= MyTips.GetTip(5015);
		labelWeaponSub[1].text	= MyTips.GetTip(5016);
		
		labelSkillSub.text		= MyTips.GetTip(6003);
		
		labelTraitSub.text		= MyTips.GetTip(5022);
		labelBtnReset.text		= MyTips.GetTip(5037);
		
		// The -1 registration calls back when any activity ends, and the second fires only for the
		// trait-reset discount. OnDestroy removes both with the same arguments.
		FSActivity.AddEvent( -1,							OnActivityFinished );
		FSActivity.AddEvent( FSActivity.DISCOUNT_TRAIT_RESET,	OnActivityTraitResetFinished );
	}
	//=========================================
	//
	//=========================================
	public	override	void	OnEnable ()
	{
		base.OnEnable();
		
		UILobbyButtonNew.ShowPrepare(false);

		skillCheckForce = true;
		
		// Shown on every enable, because starting a stage spends strength.
		UIResourcesInfo.self.DisplayStrength( true );
		
		if (isUpdateHero)
		{
			isUpdateHero = false;
			UpdateHero();
		}
		
		// Weapons, items and discounts are redrawn on every enable, since the shops opened from
		// this panel can change them while it is closed.
		UpdateWeapon( MyCharacterInfo.current );
		UpdateItem();
		UpdateDiscount();
	}
	//=========================================
	//
	//=========================================
	public	override	void	OnDestroy ()
	{
		base.OnDestroy();
		fillSpriteExp			= null;
		spriteProfession		= null;
		spriteProfessionBG		= null;
		textureHero.mainTexture	= null;
		spriteSkillIcon			= null;
		spriteSkillNew			= null;

		spriteShield =  null;

		for (int i=0; i<spriteWeaponNew.Length; i++)
		{
			spriteWeaponNew[i]	= null;
			spriteWeaponIcon[i]	= null;
		}
		spriteManualItemIcon	= null;
		for (int i=0; i<comSlotAutoItem.Length; i++) comSlotAutoItem[i] = null;
		for (int i=0; i<comTraitSlot.Length; i++) comTraitSlot[i] = null;

		spriteShield			= null;
		
		// Undoes the two AddEvent calls from Awake, so the activity system no longer holds
		// callbacks to this destroyed panel.
		FSActivity.DelEvent( -1,							OnActivityFinished );
		FSActivity.DelEvent( FSActivity.DISCOUNT_TRAIT_RESET,	OnActivityTraitResetFinished );
	}
	//=========================================
	//
	//=========================================
	public	virtual	IEnumerator	LoadHeroTexture (int id)
	{
		// The reference is cleared before loading. The previous hero texture is then no longer
		// used, so the UnloadUnusedAssets call after the yield can free it.
		textureHero.mainTexture	= null;
		textureHero.mainTexture	= GameAssetLoad.LoadTexture("bigrole"+id);
		// Yielding an object that is not a yield instruction only delays the coroutine by one
		// frame before the unload runs.
		yield return textureHero.mainTexture;
		
		Resources.UnloadUnusedAssets();
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	UpdateHero ()
	{
		int	useCharacter		= MemberProfile.useCharacter;
		TableCharacter	data_tcs	= TableCharacter.GetData(useCharacter);
		
		//-- current.lv use index start from 0
		MyCharacterInfo	current		= MyCharacterInfo.current;
		
		// The shield sprite and its add button are exclusive: once the shield is bought the add
		// button is hidden.
		spriteShield.spriteName	= current.purchasedShield ? "MagicShieldOn" : "MagicShieldBg";
		go_shield_add.SetActive( !current.purchasedShield );

		StartCoroutine(LoadHeroTexture( useCharacter ));
		
		if (current == null)
		{
			Debug.LogError("PopPanelPrepare UpdateHero Error - Can't find hero [ " + useCharacter + " ] in MyCharacterInfo");
		}
		else
		{
			// The lv values are stored zero-based and shown one-based. For example, lv[0] = 4 is
			// shown as "Lv 5", and lv[1] holds the skill level the same way.
			labelHeroLv.text				= "Lv " + (current.lv[0]+1);
			labelExp.text					= FSTool.GetLabelPercentage(current.expPercentage[0]);
			fillSpriteExp.fillAmount		= current.expPercentage[0];
		}
		
		TableCharacterDescription	data_cd	= TableCharacterDescription.GetData( useCharacter );
		labelHeroName.text		= data_cd.characterName;
		
		// Integer division keeps the digits above the lowest four. For example, 6040001 / 10000 =
		// 604 picks the mage sprites, and any other quotient picks the ranger ones.
		bool	isMage			= useCharacter / 10000 == 604;
		
		spriteProfessionBG.spriteName	= isMage ? "menu_042" : "menu_043";
		spriteProfession.spriteName		= isMage ? "RoleClass_Mage" : "RoleClass_Ranger";
		
		FSTool.SetIcon(spriteSkillIcon, data_tcs.atlasSkill, data_tcs.spriteSkill );
		
		labelSkillLv.text		= "Lv" + (current.lv[1]+1);
		
		// Trait slots depend on the hero level shown above, so they are rebuilt together with the
		// hero.
		UpdateTrait();
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	UpdateWeapon (MyCharacterInfo info)
	{
		for (int i=0; i<info.equipWeapon.Length; i++)
		{
			// A weapon id of 0 marks an empty slot, so its level label and icon are hidden rather
			// than left showing an older weapon.
			if (info.equipWeapon[i] == 0)
			{
				labelWeaponLv[i].gameObject.SetActive(false);
				spriteWeaponIcon[i].gameObject.SetActive(false);
			}
			else
			{
				labelWeaponLv[i].gameObject.SetActive(true);
				spriteWeaponIcon[i].gameObject.SetActive(true);

				labelWeaponLv[i].text	= "+"+ MemberProfile.GetWeaponLv(info.equipWeapon[i]);
				FSTool.SetWeaponIcon(info.equipWeapon[i], spriteWeaponIcon[i]);
			}
		}
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	UpdateTrait ()
	{
		TableTraitOpen	table			= TableTraitOpen.GetData( MemberProfile.useCharacter );
		// The table turns the one-based hero level into how many slots are unlocked. Slots at an
		// index of openCount or above get a placeholder.
		int				openCount		= table.GetOpenCount( MyCharacterInfo.current.lv[0] + 1 );
		int				str				= 0;
		int				sid				= 0;
		TraitInfo		useTraitInfo	= null;
		int				useTraitValue	= -1;
		int				commonTraitCount	= 0;
		bool			trait_open		= false;
		
		var				mTrait			= PlayerTrait.GetList(TraitType.common, MemberProfile.useCharacter);
		// The reset button is clickable only while the hero has some common trait to reset.
		bfiResetTrait.EnableButton( PlayerTrait.HaveTrait( mTrait ) );

		if (mTrait != null) commonTraitCount = mTrait.Count;
		
		for (int i=0; i<table.slotType.Count; i++)
		{
			useTraitInfo	= null;
			useTraitValue	= -1;
			trait_open		= false;
			
			// A slotType of 0 is treated as a common slot (type 1) with slotID used as is. Other
			// types subtract 100 from slotID. For example, type 2 with id 103 gives sid 3.
			if (table.slotType[i] == 0)
			{
				str	= 1;
				sid	= table.slotID[i];
			}
			else
			{
				str	= table.slotType[i];
				sid	= table.slotID[i] - 100;
			}
			
			if ( i < openCount)
			{
				useTraitInfo	= PlayerTrait.GetTraitUseIndex(MemberProfile.useCharacter, (TraitType)str, sid);

				// An unlocked slot with no learned trait gets a value of 0, while a locked slot
				// keeps -1. The slot component can therefore tell empty apart from locked.
				useTraitValue	= useTraitInfo == null ? 0 : useTraitInfo.trait;
				
				// Common slots unlock in order, one after the last learned trait. With 2 common
				// traits learned, sid 3 opens because 2 <= 2, but sid 4 does not. Other slot types
				// open as soon as the level allows.
				trait_open		= ( str != 1 || sid - 1 <= commonTraitCount );
			}
			
			if (useTraitInfo == null)
			{
				useTraitInfo		= new TraitInfo();
				useTraitInfo.trait	= useTraitValue;
				useTraitInfo.index	= sid;
			}
			
			comTraitSlot[i].UpdateContent(useTraitInfo, str, table.openLv[i], trait_open);
		}
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	UpdateItem ()
	{
		TransferItem	itemManual	= null;
		int				autoCount	= 0;
		
		// Item type 0 is the single manual item and type 1 is an auto item. Only equipped items of
		// those types are shown, and other types are ignored.
		foreach(DictionaryEntry pair in MemberProfile.item)
		{
			TransferItem	info		= pair.Value as TransferItem;
			TableItem		table		= TableItem.GetData(info.id);
			int				itemType	= table.type;
			
			if (itemType == 0 )
			{
				if (info.isEquip)
				{
					itemManual = info;
					// Records the equipped manual item id for the prop shop.
					PopPanelPropShop.manualEquipID	= info.id;
					// The shown count is capped at what can be carried. For example, 12 owned with
					// maxCarry 5 shows "5".
					labelManualItemCount.text		= ""+ Mathf.Min ( info.count, table.maxCarry );
				}
			}
			else if (itemType == 1)
			{
				if (info.isEquip)
				{
					comSlotAutoItem[autoCount].labelCount.text = "1";
					FSTool.SetPropsIcon(info.id, comSlotAutoItem[autoCount].spriteIcon);
					comSlotAutoItem[autoCount].UpdateVisible(true);
					
					autoCount ++;
				}
			}
		}

		if ( itemManual != null )
		{
			FSTool.SetPropsIcon(itemManual.id, spriteManualItemIcon);
			spriteManualItemIcon.gameObject.SetActive( true );
			goManualItemAdd.SetActive( false );
		}
		else
		{
			labelManualItemCount.text		= string.Empty;

			spriteManualItemIcon.gameObject.SetActive( false );
			goManualItemAdd.SetActive( true );
		}
		
		// Continues from the last filled index, so auto slots after the equipped items are hidden.
		for (; autoCount<comSlotAutoItem.Length; autoCount++) comSlotAutoItem[autoCount].UpdateVisible(false);
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	OnClickWeaponA (GameObject go)
	{
		// The static slot field tells the weapon shop which slot to work on, so it must be set
		// before Active.
		PopPanelWeaponShop.slot	= 0;
		PopPanelWeaponShop.Active();
		
		OnClose(null);
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	OnClickWeaponB (GameObject go)
	{
		PopPanelWeaponShop.slot	= 1;
		PopPanelWeaponShop.Active();

		OnClose(null);
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	OnClickSkill (GameObject go)
	{
		PopPanelSkill.Active();
		// The skill panel is activated first, because self is used right after Active.
		PopPanelSkill.self.UpdateUI(MemberProfile.useCharacter, skillCheckForce);
		PopPanelSkill.self.labelDepend = labelSkillLv;
		skillCheckForce = false;
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	OnClickManualItem (GameObject go)
	{
		// Group 0 shows manual items and group 1 shows auto items, matching the item types in
		// UpdateItem.
		PopPanelPropShop.showGroup	= 0;
		PopPanelPropShop.Active();
		
		OnClose(null);
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	OnClickAutoItem (GameObject go)
	{
		PopPanelPropShop.showGroup	= 1;
		PopPanelPropShop.Active();
		
		OnClose(null);
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	OnClickHero (GameObject go)
	{
		PopPanelHeroShop.Active();
		
		OnClose(null);
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	OnClickBack (GameObject go)
	{
		// if the mission has no challenges left, give back the remaining gems
		if (MyGameSetting.isOnline && TableStageSetting.IsMission())
		{
			MissionData m = MissionData.GetData(CacheData.missionActive);
			if (m.remainChallengeCount == 0)
			{
				PopPanelAlertMessage.ActiveConfirm( string.Empty, MyTips.GetTip(4029), MyTips.GetTip(10001) );
				// The mission's gem value is added back to the profile, and the gem display is
				// refreshed to show it.
				MemberProfile.gem += m.gem;
				UIResourcesInfo.self.RefreshGem();
				return;
			}
		}
	}

	public	virtual	void	OnClickStart (GameObject go)
	{
		// The loading scene reads this target, so it is set before any branch leads to
		// Scene_Loading.
		ManagerLoading.nextScene	= "Scene_Stage";
		
		if ( MyGameSetting.isOnline )
		{
			if ( TableStageSetting.IsMission() ) SendTaskChallenge();
			else								 SendStageChallenge();
			
			// A wait overlay covers the panel until a receive callback hides it.
			ManagerWaitReceive.Show(transform, "Camera", "WaitReceive", WaitReceiveLayerOption.assign);
		}
		else
		{
			// Offline play has no server confirmation, so strength is spent right away from the
			// stage's table entry.
			CacheData.CostStrength( TableStageSetting.GetData( ComponentStageInfo.activeID ).strength );
			Application.LoadLevel("Scene_Loading");
		}
	}

	public virtual void SendTaskChallenge ()
	{
		Hashtable post	= new Hashtable();
		Hashtable data	= new Hashtable();
		
		post.Add("token", MemberProfile.token);
		
		data.Add("role_f_id", MemberProfile.useCharacter);
		data.Add("task_f_id", CacheData.missionActive);
		post.Add("data", data);
		// This request is sent with the extra false argument and does its own bookkeeping. The
		// troop request below is the one that hides the wait overlay and loads the scene.
		ServerCommunicate.CreateCommunicate("TaskChallenge", ServerCommunicate.URL.TaskChallenge, post, false, new ServerCommunicate.OnReceive[1]{OnReceiveTaskChallenge});
		
		Hashtable	post2	= new Hashtable();
		Hashtable	data2	= new Hashtable();
		post2.Add("token", MemberProfile.token);
		data2.Add("task_id", CacheData.missionActive);
		post2.Add("data", data2);
		ServerCommunicate.CreateCommunicate("TaskTroops", ServerCommunicate.URL.TroopsList, post2, new ServerCommunicate.OnReceive[1]{OnReceiveMissionTroop});
	}

	public virtual void OnReceiveTaskChallenge (string data)
	{
		LitJson.JsonData	jsonObject	= LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);

		if (jsonObject["result"].ToString() == "1")
		{
			MissionData m = MissionData.GetData(CacheData.missionActive);
			// Counts down one challenge after a successful reply and never drops below zero. For
			// example, 1 becomes 0, and 0 stays 0.
			m.remainChallengeCount = Mathf.Max(0, m.remainChallengeCount - 1);
		}
	}

	public	static	void	OnReceiveMissionTroop (string data)
	{
		ManagerWaitReceive.Hide("Camera");
		// The troop data is kept in ReceiveData for the stage scene. On a failed result it is set
		// to null and no scene load happens.
		ReceiveData.jsonMissionTroop	= LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (ReceiveData.jsonMissionTroop["result"].ToString() != "1")
		{
			ReceiveData.jsonMissionTroop	= null;
		}
		else
		{
			Application.LoadLevel("Scene_Loading");
		}
	}

	public virtual void SendStageChallenge ()
	{
		Hashtable	post	= new Hashtable();
		Hashtable	data	= new Hashtable();
		
		post.Add("token", MemberProfile.token);
		
		data.Add("stage_f_id", ComponentStageInfo.activeID);
		data.Add("role_f_id", MemberProfile.useCharacter);
		data.Add("weapon_f_id", MyCharacterInfo.current.GetEquipWeapon());
		post.Add("data", data);
		ServerCommunicate.CreateCommunicate("StageChallenge", ServerCommunicate.URL.StageChallenge, post, new ServerCommunicate.OnReceive[1]{OnReceiveStageChallenge});
	}

	public	static	void	OnReceiveStageChallenge (string data)
	{
		ManagerWaitReceive.Hide("Camera");
		LitJson.JsonData	jsonObject	= LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		
		if (jsonObject["result"].ToString() == "1")
		{
			// Strength is spent only after the server accepts the challenge, and then the scene
			// loads.
			CacheData.CostStrength( TableStageSetting.GetData( ComponentStageInfo.activeID ).strength );
			Application.LoadLevel("Scene_Loading");
		}
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	OnClickReset (GameObject go)
	{
		// The button is disabled while the reset dialog is open. The cancel branch of
		// OnResetTraitAlertMessage enables it again.
		bfiResetTrait.EnableButton( false );

		discount_reset_trait	= FSActivity.FetchDiscountForResetTrait();
		// The discount is a percentage of the full price, using integer math. For example, a price
		// of 200 at 80 gives 200 * 80 / 100 = 160. At 100 or more the full price applies and no
		// second price is shown.
		if ( discount_reset_trait < 100 )
			reset_trait_price	= GameConst.gemForResetTrait * discount_reset_trait / 100;
		else
			reset_trait_price	= GameConst.gemForResetTrait;
		
		panel_trait_reset = PopPanelAlertMessage.ActivePurchase( 5000,
																 MyTips.GetTip(5028), MyTips.GetTip(5010), 
																 new string[2]{ MyTips.GetTip(3024), MyTips.GetTip(3025) },
																 "" + GameConst.gemForResetTrait,
																 discount_reset_trait >= 100 ? string.Empty : "" + reset_trait_price,
																 1, true,
																 OnResetTraitAlertMessage );
	}

	public	virtual	void	OnResetTraitAlertMessage (int button)
	{
		Debug.Log("OnResetTraitAlertMessage");
		// Button 0 confirms the purchase and button 1 cancels it.
		switch ( button )
		{
		case 0:
			// Gems are deducted first. The server is told, the traits are reset locally, the learn
			// panel and the slots are redrawn, the result is saved, and the gem display is
			// refreshed.
			if ( MemberProfile.PurchaseWithGem( reset_trait_price ) )
			{
				//Send Message
				ManagerReceive.SendResetTrait();
				
				PlayerTrait.ResetTrait(MemberProfile.useCharacter);
				PopPanelLearnTrait.PanelReset();
				UpdateTrait();

				GameSaveLoad.SaveTrait();
				UIResourcesInfo.self.RefreshGem();
			}
			else
			{
				// When there are not enough gems, a yes/no prompt is shown whose handler belongs
				// to the in-app purchase panel.
				PopPanelAlertMessage.ActiveYesNo( 1000, MyTips.GetTip(7042), MyTips.GetTip(7039), 
												  new string[2]{ MyTips.GetTip(10001), MyTips.GetTip(3025)},
												  PopPanelIap.OnClickAlertIapGem);
			}
			break;
		case 1:
			bfiResetTrait.EnableButton( true );
			break;
		}
	}

	public virtual void OnCloseAlertPanel (int button)
	{
		bfiResetTrait.EnableButton( true );
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	PurchaseTraitSlotFinished (int slot, int lv)
	{
		PopPanelLearnTrait.Active();
		PopPanelLearnTrait.self.UpdateUI(slot, lv, 0);

		// The search starts at index slot - 1 and walks forward until a component reports the same
		// slot id. For example, slot 3 is first checked at index 2.
		int		i	= slot -1;
		bool	found	= true;

		while ( comTraitSlot[i].GetSlotID() != slot )
		{
			i ++;
			if ( i >= comTraitSlot.Length )
			{
				found	= false;
				break;
			}
			found	= true;
		}
		if ( found )
			comTraitSlot[i].PurchaseFinished( lv );

		// After the purchased slot, each following slot rechecks itself against the zero-based
		// hero level, and the walk stops at the first one whose check returns false.
		for ( i ++; true; i ++ )
		{
			if ( i >= comTraitSlot.Length ) return;
			if ( !comTraitSlot[i].SelfCheck( MyCharacterInfo.current.lv[0] ) ) return;
		}
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	LearnTraitFinished (int trait, int slot, int lv)
	{
		TableTraitOpen	table	= TableTraitOpen.GetData( MemberProfile.useCharacter );
		// The table maps the common trait slot number to its index in comTraitSlot.
		int	i	= table.GetCommonTraitSlot( slot );
		comTraitSlot[i].LearnFinished( trait );

		PlayerTrait.Learn(MemberProfile.useCharacter, TraitType.common, slot, trait);
		bfiResetTrait.EnableButton( true );
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	OnClickShield (GameObject go)
	{
		PopPanelShieldShop.Active( MemberProfile.useCharacter );
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	UpdateDiscount ()
	{
		// Any weapon craft or upgrade discount lights both weapon badges.
		sprite_sale[0].enabled	= FSActivity.HaveDiscountForCraftWpn () || FSActivity.HaveDiscountForUpgradeWpn ();
		sprite_sale[1].enabled	= sprite_sale[0].enabled;
		sprite_sale[2].enabled	= FSActivity.HaveDiscountForProps ();
		sprite_sale[3].enabled	= FSActivity.HaveDiscountForRole ();
		// The trait badge shows for a trait-slot discount or when the reset discount is below 100
		// percent.
		sprite_sale[4].enabled	= FSActivity.HaveDiscountForTraitSlot ()
								|| FSActivity.FetchDiscountForResetTrait() < 100;
	}

	public virtual void OnActivityFinished (CalculateCountDown ccd)
	{
		UpdateDiscount();
	}
	//=========================================
	//
	//=========================================
	public	virtual	void	OnActivityTraitResetFinished (CalculateCountDown ccd)
	{
		// Runs only while the reset dialog is still visible. It rebuilds the prices from the
		// current discount, and the same percentage math as OnClickReset is repeated here.
		if ( panel_trait_reset != null && panel_trait_reset.gameObject.activeSelf )
		{
			discount_reset_trait	= FSActivity.FetchDiscountForResetTrait();
			panel_trait_reset.SetPurchase( MyTips.GetTip(5028), MyTips.GetTip(5010), 
										   new string[2]{ MyTips.GetTip(3024), MyTips.GetTip(3025) },
										   string.Empty + GameConst.gemForResetTrait,
										   discount_reset_trait >= 100 ? string.Empty : string.Empty + (GameConst.gemForResetTrait * discount_reset_trait / 100),
										   1, true,
										   OnResetTraitAlertMessage );
		}
	}
	//=========================================
	//
	//=========================================
	public	static	void	Active ()
	{
		if ( self == null )
		{
			// When no instance exists yet, the UI prefab is loaded. self is used right after this,
			// so it depends on the loaded panel's Awake having assigned it.
			GameAssetLoad.LoadUI("PopPanelPrepare", false);
		}
	
		self.gameObject.SetActive(true);
	}
	//=========================================
	//
	//=========================================
	public	static	void	PurchasedShield ()
	{
		// When the panel has not been created yet there is nothing to update, and the next
		// UpdateHero reads purchasedShield instead.
		if ( self != null )
		{
			self.spriteShield.spriteName	= "MagicShieldOn";
			self.go_shield_add.SetActive( false );
		}
	}
}
