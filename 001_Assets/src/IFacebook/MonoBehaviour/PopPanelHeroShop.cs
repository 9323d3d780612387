/*
 * Shows a hero shop popup that lists every character in TableCharacter as a mini component in a
 * scrolling grid, shows the details of the selected one, and lets the player buy or equip it.
 * OnEnable builds the mini list with ShowMiniCharacter when the shared table is empty, and
 * otherwise refreshes the current entry through UpdateHero. UpdateHero fills the labels, icons and
 * texture, then calls SetState and UpdateUI to choose which buttons appear and what price is
 * charged. Characters bought while online are queued in listPurchase and sent in one call from
 * OnDisable. The static self is set in Awake and used by Active and by other panels.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class PopPanelHeroShop : BasePopPanel
{
	public UILabel labelName;

	public UILabel labelUnLockCondition;

	public UILabel labelDesc;

	public UILabel labelSkillLv;

	public UILabel labelWeaponLv;

	public UILabel labelBtnEarlyPurchase;

	public UILabel labelBtnPurchase;

	public UILabel label_btn_gold;

	public UILabel label_btn_sale_org_gold;

	public UILabel label_btn_sale_gold;

	public UILabel labelBtnSelect;

	public UILabel labelMoreInfo;

	public UILabel labelSwitch;

	public UITexture textureHero;

	public UISprite spriteRaceIcon;

	public UISprite spriteRaceBg;

	public UISprite spriteSkill;

	public UISprite spriteWeapon;

	public UISprite[] spriteTrait;

	public UISprite spritePurchaseType;

	public UISprite spriteShieldLock;

	public UIGrid uiGrid;

	public UIButtonMessage bmPurchaseSelect;

	public UIDraggablePanel draggablePanel;

	public GameObject goBtnPurchase;

	public GameObject goBtnSelect;

	public GameObject goBtnEarlyPurchase;

	public GameObject goBtnPurchaseSelect;

	public GameObject go_btn_sale;

	public GameObject goUnLockCondition;

	public Transform transSelect;

	public GameObject[] switchGO;

	private TableCharacter mTableCharacter;

	private TableCharacterDescription characterDes;

	private UITweener[] twsSelect;

	/// <summary>
	/// Character in use when the panel was enabled; OnEquip compares against it to tell
	/// PopPanelPrepare whether the hero changed.
	/// </summary>
	private int orgHero;

	/// <summary>
	/// False for locked or buyable heroes and true for owned ones; passed on to the unique weapon
	/// panel.
	/// </summary>
	private bool isPurchased;

	/// <summary>
	/// Unique trait ids of the shown hero from TableTraitOpen; stays null until UpdateHero runs,
	/// which the trait handlers check.
	/// </summary>
	private int[] uniqueTrait;

	/// <summary>
	/// Makes Update place the selection marker once, on the first frame.
	/// </summary>
	private bool isFirstUpdate;

	/// <summary>
	/// Ids of characters bought online during this showing, sent and cleared in OnDisable.
	/// </summary>
	private List<int> listPurchase;

	/// <summary>
	/// Index of the active page in switchGO; OnMore advances it and wraps it.
	/// </summary>
	private int indexSwitch;

	/// <summary>
	/// Amount charged for the shown hero, set by UpdateUI in state 1 after any discount and used by
	/// OnPurchase and PurchaseFinish.
	/// </summary>
	private int price;

	[NonSerialized]
	public static PopPanelHeroShop self;

	public PopPanelHeroShop()
	{
		// Default of two slots, one for each of the two trait handlers.
		spriteTrait = new UISprite[2];
		isFirstUpdate = true;
		listPurchase = new List<int>();
	}

	public override void Awake()
	{
		base.Awake();
		self = this;
		labelSub.text = MyTips.GetTip(5012);
		labelBtnSelect.text = MyTips.GetTip(5012);
		// Page counter shown one-based, so the first of three pages reads "1 / 3".
		labelSwitch.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, indexSwitch + 1), " / "), switchGO.Length);
		labelMoreInfo.text = MyTips.GetTip(5038);
		labelBtnPurchase.text = MyTips.GetTip(5040);
		// Passing true also collects tweens on inactive children, so UpdateSelectEffect restarts
		// all of them.
		twsSelect = transSelect.GetComponentsInChildren<UITweener>(true);
		// Removed again in OnDestroy; when the discount activity ends, OnActivityFinished redraws
		// the current hero.
		FSActivity.AddEvent(FSActivity.DISCOUNT_ROLE, OnActivityFinished);
	}

	public override void OnEnable()
	{
		base.OnEnable();
		orgHero = MemberProfile.useCharacter;
		// A non-empty shared table means the minis already exist, so only the current one is
		// redrawn.
		if (ComponentCharacterInfoMini.table.Count > 0)
		{
			UpdateHero(ComponentCharacterInfoMini.current);
		}
		else
		{
			ShowMiniCharacter();
		}
	}

	public override void OnDisable()
	{
		// Sends every purchase from this showing in one call, then clears the list so no id is
		// sent twice.
		ManagerReceive.SendPurchaseCharacter(listPurchase);
		listPurchase.Clear();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		// Emptying the shared table makes the next instance rebuild the mini list in OnEnable.
		ComponentCharacterInfoMini.table.Clear();
		textureHero.mainTexture = null;
		spriteSkill = null;
		spriteWeapon = null;
		for (int index = 0; index < spriteTrait.Length; index++)
		{
			spriteTrait[index] = null;
		}
		spriteShieldLock = null;
		FSActivity.DelEvent(FSActivity.DISCOUNT_ROLE, OnActivityFinished);
	}

	public virtual void Update()
	{
		// Runs only on the first frame after creation, moving the selection marker onto the
		// current mini.
		if (isFirstUpdate)
		{
			UpdateSelectEffect(ComponentCharacterInfoMini.current.cachedTransform.position);
			isFirstUpdate = false;
		}
	}

	public virtual ComponentCharacterInfoMini CreateComponentMini()
	{
		// The mini joins the shop's draggable panel so dragging it scrolls the list, and sits
		// under the grid at the origin with unit scale.
		GameObject miniObject = GameAssetLoad.LoadUI("ComponentCharacterMini", false);
		ComponentCharacterInfoMini componentCharacterInfoMini = (ComponentCharacterInfoMini)miniObject.GetComponent(typeof(ComponentCharacterInfoMini));
		componentCharacterInfoMini.dragPanel.draggablePanel = draggablePanel;
		((Component)componentCharacterInfoMini).transform.parent = uiGrid.transform;
		((Component)componentCharacterInfoMini).transform.localPosition = Vector3.zero;
		((Component)componentCharacterInfoMini).transform.localScale = new Vector3(1f, 1f, 1f);
		return componentCharacterInfoMini;
	}

	public virtual void ShowMiniCharacter()
	{
		// For each table row this picks a state, 0 locked, 1 buyable or 2 owned, creating a saved
		// record where the purchase type calls for one.
		for (int i = 0; i < TableCharacter.list.Count; i++)
		{
			ComponentCharacterInfoMini componentCharacterInfoMini = CreateComponentMini();
			((UnityEngine.Object)componentCharacterInfoMini).name = RuntimeServices.op_Addition("ComHero#", i.ToString("00"));
			TableCharacter tableCharacter = TableCharacter.list[i];
			MyCharacterInfo data = MyCharacterInfo.GetData(tableCharacter.id);
			int state = 0;
			int lv = 0;
			float expPercentage = 0f;
			if (RuntimeServices.EqualityOperator(data, null))
			{
				switch (tableCharacter.purchaseType)
				{
				// Purchase type 0 is granted at once as owned.
				case 0:
					MyCharacterInfo.Add(tableCharacter.id, 2, tableCharacter.defaultLv, new int[3], null);
					state = 2;
					break;
				// Purchase type 1 stays locked and gets no record.
				case 1:
					state = 0;
					break;
				// Types 2 and 3 become buyable once the player's last stage reaches the hero's
				// openStage.
				case 2:
				case 3:
				{
					int lastStage = MemberProfile.GetLastStage();
					bool isOpen = lastStage >= tableCharacter.openStage;
					// At the last stage, GameConst.maxStage, the check uses GetNextStage(lastStage
					// + 1, true) instead of the last stage itself.
					if (!isOpen && lastStage == GameConst.maxStage)
					{
						isOpen = MemberProfile.GetNextStage(lastStage + 1, true) >= tableCharacter.openStage;
					}
					if (isOpen)
					{
						MyCharacterInfo.Add(tableCharacter.id, 1, tableCharacter.defaultLv, new int[3], null);
						state = 1;
					}
					break;
				}
				}
			}
			else
			{
				// An existing record supplies the state plus the level and experience from the
				// first entry of each array.
				state = data.state;
				lv = data.lv[0];
				expPercentage = data.expPercentage[0];
			}
			// New or locked entries are drawn with level 0 and no experience.
			componentCharacterInfoMini.Set(tableCharacter.id, lv, expPercentage, state, tableCharacter.atlasFull, tableCharacter.spriteFull, ((Component)uiGrid).transform);
		}
	}

	public virtual void OnWeaponOpen(GameObject go)
	{
		PopPanelUniqueWeapon.Active();
		PopPanelUniqueWeapon.self.UpdateUI(mTableCharacter, isPurchased);
	}

	public virtual void OnSkillOpen(GameObject go)
	{
		PopPanelSkill.Active();
		PopPanelSkill.self.UpdateUI(mTableCharacter.id, true);
		// Hides the skill panel's purchase button while it is opened from the shop.
		PopPanelSkill.self.bmPurchase.SetVisible(false);
	}

	public virtual void OnTraitOpen1(GameObject go)
	{
		if (!RuntimeServices.EqualityOperator(uniqueTrait, null))
		{
			PopPanelUniqueTrait.Active(uniqueTrait[0]);
		}
	}

	public virtual void OnTraitOpen2(GameObject go)
	{
		if (!RuntimeServices.EqualityOperator(uniqueTrait, null))
		{
			PopPanelUniqueTrait.Active(uniqueTrait[1]);
		}
	}

	public virtual void OnClickShield(GameObject go)
	{
		PopPanelShieldShop.Active(ComponentCharacterInfoMini.current.characterID);
		// Hands the shop's lock sprite to the shield panel.
		PopPanelShieldShop.self.spriteLock = spriteShieldLock;
	}

	public virtual void OnEarlyPurchase(GameObject go)
	{
	}

	public virtual void OnPurchase(GameObject go)
	{
		// Type 2 passes true to the affordability check. If the player can afford the hero, the id
		// is queued when online and the purchase completes at once. If not, a yes/no alert offers
		// the store: type 2 opens it on tab 0 and type 3 on tab 1 through the PopPanelIap
		// callbacks.
		if (MemberProfile.CanPurchaseCharacter(mTableCharacter.purchaseType == 2, price))
		{
			if (MyGameSetting.isOnline)
			{
				listPurchase.Add(ComponentCharacterInfoMini.current.characterID);
			}
			PurchaseFinish();
		}
		else if (mTableCharacter.purchaseType == 2)
		{
			PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7041), MyTips.GetTip(7038), new string[2]
			{
				MyTips.GetTip(10001),
				MyTips.GetTip(3025)
			}, PopPanelIap.OnClickAlertIapGold);
		}
		else if (mTableCharacter.purchaseType == 3)
		{
			PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7042), MyTips.GetTip(7039), new string[2]
			{
				MyTips.GetTip(10001),
				MyTips.GetTip(3025)
			}, PopPanelIap.OnClickAlertIapGem);
		}
	}

	public virtual void OnEquip(GameObject go)
	{
		// Unloads the mini of the hero selected until now, found by id in the shared table, before
		// marking the new one.
		Hashtable table = ComponentCharacterInfoMini.table;
		((ComponentCharacterInfoMini)table[MyCharacterInfo.current.id]).UnLoad();
		MyCharacterInfo.SetSelect(mTableCharacter.id);
		ComponentCharacterInfoMini.current.Equip();
		MemberProfile.useCharacter = mTableCharacter.id;
		ComponentSimpleMember.self.SetIcon();
		SetState(2);
		GameSaveLoad.SaveUseCharacter();
		// True only if the equipped hero differs from the one in use when the shop opened.
		PopPanelPrepare.self.isUpdateHero = (MemberProfile.useCharacter != orgHero);
		PopPanelPrepare.Active();
		OnClose((GameObject)null);
	}

	public virtual void OnClickBack(GameObject go)
	{
		PopPanelPrepare.Active();
		OnClose((GameObject)null);
	}

	public virtual void OnMore(GameObject go)
	{
		// Hides the current page, advances, and wraps to 0 past the end; with three pages the
		// order is 0, 1, 2, 0.
		switchGO[indexSwitch].SetActive(false);
		int next = indexSwitch + 1;
		indexSwitch = next;
		if (next >= switchGO.Length)
		{
			indexSwitch = 0;
		}
		switchGO[indexSwitch].SetActive(true);
		labelSwitch.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, indexSwitch + 1), " / "), switchGO.Length);
	}

	public virtual IEnumerator LoadHeroTexture(int id)
	{
		// Clears the texture first, loads "bigrole" plus the id, then after one yield frees assets
		// that are no longer in use.
		textureHero.mainTexture = null;
		textureHero.mainTexture = (Texture)GameAssetLoad.LoadTexture(RuntimeServices.op_Addition("bigrole", id));
		yield return textureHero.mainTexture;
		Resources.UnloadUnusedAssets();
	}

	public virtual void UpdateHero(ComponentCharacterInfoMini com)
	{
		mTableCharacter = TableCharacter.GetData(com.characterID);
		MyCharacterInfo data = MyCharacterInfo.GetData(com.characterID);
		StartCoroutine_Auto(LoadHeroTexture(com.characterID));
		// No record means the hero is locked: dark state, the unlock condition shown, and no
		// levels.
		if (RuntimeServices.EqualityOperator(data, null))
		{
			spriteShieldLock.enabled = true;
			SetState(0);
			int index = TableStageSetting.GetIndex(mTableCharacter.openStage);
			// An index of -1 means no stage setting exists for openStage, so placeholder text is
			// shown instead of the stage number.
			labelUnLockCondition.text = ((index != -1) ? ColdText.Combine(MyTips.GetTip(5009), new string[] { RuntimeServices.op_Addition(string.Empty, index) }) : "Coming sooooooooon.......");
			goUnLockCondition.SetActive(true);
			labelSkillLv.text = string.Empty;
			labelWeaponLv.text = string.Empty;
			isPurchased = false;
		}
		else
		{
			// The shield lock icon is shown until the shield is bought.
			spriteShieldLock.enabled = !data.purchasedShield;
			goUnLockCondition.SetActive(false);
			SetState(data.state);
			// The skill level comes from lv[1] and the discount from the mini.
			UpdateUI(data.state, data.lv[1], com.discount);
		}
		characterDes = TableCharacterDescription.GetData(com.characterID);
		labelName.text = characterDes.characterName;
		labelDesc.text = characterDes.characterDes;
		// The id divided by 10000 picks the class; 6040001 gives 604, a mage, and 6050001 gives
		// 605, a ranger.
		bool isMage = com.characterID / 10000 == 604;
		spriteRaceBg.spriteName = ((!isMage) ? "menu_043" : "menu_042");
		spriteRaceIcon.spriteName = ((!isMage) ? "RoleClass_Ranger" : "RoleClass_Mage");
		TableTraitOpen traitOpen = TableTraitOpen.GetData(com.characterID);
		uniqueTrait = traitOpen.GetAllUniqueTrait();
		for (int i = 0; i < uniqueTrait.Length; i++)
		{
			// One icon is set for each unique trait.
			FSTool.SetTraitIcon(uniqueTrait[i], spriteTrait[i]);
		}
		FSTool.SetWeaponIcon(mTableCharacter.idWeapon, spriteWeapon);
		FSTool.SetSkillIcon(mTableCharacter.id, spriteSkill);
		UpdateSelectEffect(com.cachedTransform.position);
	}

	public virtual void UpdateUI(int state, int skillLv, int discount)
	{
		// Only state 1 shows a price. A discount below 100 is a percentage with integer division,
		// so 250 at 80 costs 200 and 99 at 50 costs 49. Both the old and the sale price are shown,
		// and their tweens restart.
		if (state == 1)
		{
			price = mTableCharacter.price;
			if (discount < 100)
			{
				label_btn_gold.text = string.Empty;
				label_btn_sale_org_gold.text = RuntimeServices.op_Addition(string.Empty, price);
				price = price * discount / 100;
				label_btn_sale_gold.text = RuntimeServices.op_Addition(string.Empty, price);
				go_btn_sale.SetActive(true);
				UITweener[] orgTweens = label_btn_sale_org_gold.cachedTransform.GetComponents<UITweener>();
				for (int index = 0; index < orgTweens.Length; index++)
				{
					UITweener tween = orgTweens[index];
					tween.Reset();
					tween.Play(true);
				}
				UITweener[] saleTweens = label_btn_sale_gold.cachedTransform.GetComponents<UITweener>();
				for (int index = 0; index < saleTweens.Length; index++)
				{
					UITweener tween = saleTweens[index];
					tween.Reset();
					tween.Play(true);
				}
			}
			else
			{
				label_btn_gold.text = RuntimeServices.op_Addition(string.Empty, price);
				go_btn_sale.SetActive(false);
			}
			// The currency icon follows the purchase type; other types keep the previous sprite.
			if (mTableCharacter.purchaseType == 2)
			{
				spritePurchaseType.spriteName = "menu_035";
			}
			else if (mTableCharacter.purchaseType == 3)
			{
				spritePurchaseType.spriteName = "menu_033";
			}
			labelSkillLv.text = string.Empty;
			labelWeaponLv.text = string.Empty;
			isPurchased = false;
		}
		else
		{
			// The stored skill level is zero-based, so 0 is shown as "Lv1".
			labelSkillLv.text = RuntimeServices.op_Addition("Lv", skillLv + 1);
			labelWeaponLv.text = RuntimeServices.op_Addition("+", MemberProfile.GetWeaponLv(mTableCharacter.idWeapon));
			isPurchased = true;
		}
	}

	public virtual void UpdateSelectEffect(Vector3 pos)
	{
		// The marker takes the world position, then its local z is forced to -30.
		transSelect.position = pos;
		Vector3 localPosition = transSelect.localPosition;
		localPosition.z = -30f;
		transSelect.localPosition = localPosition;
		for (int i = 0; i < twsSelect.Length; i++)
		{
			twsSelect[i].Reset();
			twsSelect[i].Play(true);
		}
	}

	public virtual void SetColor(Color color)
	{
		// Keeps the current alpha and changes only the tint; state 0 draws the hero black.
		color.a = ((UIWidget)textureHero).color.a;
		((UIWidget)textureHero).color = color;
	}

	public virtual void SetState(int state)
	{
		// Shows the shared button first, and each state hides it as needed. functionName picks the
		// handler that the button message calls.
		goBtnPurchaseSelect.SetActive(true);
		switch (state)
		{
		case 0:
			SetColor(Color.black);
			goBtnPurchaseSelect.SetActive(false);
			goBtnPurchase.SetActive(false);
			goBtnSelect.SetActive(false);
			bmPurchaseSelect.functionName = "OnEarlyPurchase";
			break;
		case 1:
			SetColor(Color.white);
			goBtnEarlyPurchase.SetActive(false);
			goBtnPurchase.SetActive(true);
			goBtnSelect.SetActive(false);
			bmPurchaseSelect.functionName = "OnPurchase";
			break;
		case 2:
			SetColor(Color.white);
			goBtnEarlyPurchase.SetActive(false);
			goBtnPurchase.SetActive(false);
			// Owned heroes show the equip button, except the one already in use, which gets no
			// button and no handler.
			if (MemberProfile.useCharacter != mTableCharacter.id)
			{
				goBtnSelect.SetActive(true);
				bmPurchaseSelect.functionName = "OnEquip";
			}
			else
			{
				goBtnPurchaseSelect.SetActive(false);
				bmPurchaseSelect.functionName = string.Empty;
			}
			break;
		}
	}

	public virtual void PurchaseFinish()
	{
		// Charges the price, redraws the hero, moves the mini to owned with a level label from
		// defaultLv[0] + 1, refreshes the currency displays and saves.
		MemberProfile.PurchaseCharacter(mTableCharacter.purchaseType == 2, mTableCharacter.id, price);
		UpdateHero(ComponentCharacterInfoMini.current);
		ComponentCharacterInfoMini.current.SetState(2);
		ComponentCharacterInfoMini.current.labelLv.text = RuntimeServices.op_Addition("Lv ", mTableCharacter.defaultLv[0] + 1);
		UIResourcesInfo.self.RefreshGold();
		UIResourcesInfo.self.RefreshGem();
		GameSaveLoad.SaveCharacterInfo();
		GameSaveLoad.SaveOwnWeapon();
	}

	public virtual void OnActivityFinished(CalculateCountDown ccd)
	{
		// Discounts are checked again, and the current hero is redrawn so its price matches.
		ComponentCharacterInfoMini.ReCheckDiscount();
		UpdateHero(ComponentCharacterInfoMini.current);
	}

	public static void Active()
	{
		// Loads the panel prefab when none exists; self is then expected to have been set by that
		// panel's Awake.
		if (self == null)
		{
			GameAssetLoad.LoadUI("PopPanelHeroShop", false);
		}
		((Component)self).gameObject.SetActive(true);
	}
}
