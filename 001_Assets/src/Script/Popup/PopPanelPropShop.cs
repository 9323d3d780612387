/*
 * Prop shop popup with a manual group (showGroup 0) and an auto group (any other value). The first
 * enable builds one ComProps entry per commodity row and parents it under the manual or auto grid
 * by item type. Later enables only pick the remembered entry for the group being shown. needUpdate
 * defers work to the next Update, which reads a trait carry bonus and activates lastCom.
 * UpdateProps then fills the detail area, and CheckDiscount computes real_price, which Purchase
 * charges. OnDisable saves ComProps.current as the remembered entry for the group.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class PopPanelPropShop : BasePopPanel {
	public UILabel				labelCount;
	public UILabel				labelEquipCount;
	public UILabel				labelName;
	public UILabel				labelDesc;
	public UILabel				labelBtnEquip;
	public UILabel[]			labelBtnPurchaseCount = new UILabel[2];
	public UILabel[]			labelBtnPurchaseGold = new UILabel[2];
	
	public GameObject[] 		go_sale_price;
	public UILabel[]			label_sale_price;
	public UILabel[]			label_sale_org_price;
	
	public UISprite				spriteIcon;
	public UISprite				spriteEquip;
	public UISprite[]			spriteBtnPurchaseGold = new UISprite[2];
	
	public UIGrid				uiGridManual;
	public UIGrid				uiGridAuto;
	
	public UIDraggablePanel		dpManual;
	public UIDraggablePanel		dpAuto;
	
	public UIButtonFunctionalIntegrate bfiEquip;
	
	public GameObject[]			goBtnPurchase = new GameObject[2];
	public GameObject			goManualGroup;
	public GameObject			goAutoGroup;
	public Transform			transSelect;
	
	/// <summary>
	/// Entries of the group being shown, looked up by item id in OnEquip.
	/// </summary>
	Hashtable					currentTable;
	bool						isFirst = true;
	bool						needUpdate;
	/// <summary>
	/// Percent bonus to max carry from trait 7012, read again each time needUpdate fires.
	/// </summary>
	float						plusRate;
	
	Vector3						sizeLabelDesc = Vector3.one;
	
	ComProps					lastManualCom;
	ComProps					lastAutoCom;
	ComProps					lastCom;
	
	/// <summary>
	/// Discounted prices of the selected entry, one per purchase slot. Only CheckDiscount writes
	/// them.
	/// </summary>
	int[]						real_price;

	[NonSerialized]
	public static PopPanelPropShop	self;

	/// <summary>
	/// Set before Active: 0 shows manual props, any other value shows auto props.
	/// </summary>
	[NonSerialized]
	public static int showGroup;
	/// <summary>
	/// Item id of the equipped manual prop, or 0 when none is equipped. OnEquip uses it so at most
	/// one manual prop is equipped at a time.
	/// </summary>
	[NonSerialized]
	public static int manualEquipID;
	
	public override void Awake () {
		base.Awake();
		self = this;
		// Refreshes prices when the discount activity ends. OnDestroy removes this handler.
		FSActivity.AddEvent( FSActivity.DISCOUNT_PROPS, OnActivityFinished );
	}
	
	public override void OnEnable () {
		base.OnEnable();
		
		bool isManual = (showGroup == 0);
		labelSub.text = isManual ? MyTips.GetTip(5017) : MyTips.GetTip(5018);
		goManualGroup.SetActive(isManual);
		goAutoGroup.SetActive(!isManual);
		currentTable = isManual ? ComProps.tableManual : ComProps.tableAuto;
		
		if (!isFirst) {
			lastCom = isManual ? lastManualCom : lastAutoCom;
			// If the selection changed since the panel was last shown, the next Update reactivates
			// the remembered entry.
			if (lastCom != ComProps.current) needUpdate = true;
			return;
		} else {
			needUpdate = true;
			TableItem ti;
			TableCommodity tc;
			GameObject go;
			ComProps comp;
			Transform tp;
			Transform parent = null;
			// Item type 0 goes to the manual grid and type 1 to the auto grid. The first entry of
			// each type is the default selection, but an already equipped manual item replaces it.
			// Names are padded to two digits, e.g. props#07.
			for (int i = 0; i < TableCommodity.list.Count; i++) {
				tc = TableCommodity.list[i] as TableCommodity;
				ti = TableItem.GetData(tc.itemID);
				go = GameAssetLoad.LoadUI("ComProps", false);
				tp = go.transform;
				comp = go.GetComponent(typeof(ComProps)) as ComProps;
				parent = null;
				switch (ti.type) {
					case 0:
						parent = uiGridManual.transform;
						if (lastManualCom == null) lastManualCom = comp;
						break;
					case 1:
						parent = uiGridAuto.transform;
						if (lastAutoCom == null) lastAutoCom = comp;
						break;
				}
				comp.Set(tc, ti, parent);
				if (ti.type == 0 && comp.spriteEquip.enabled) {
					manualEquipID = ti.id;
					lastManualCom = comp;
				}
				go.name = "props#" + i.ToString("00");
			}
			lastCom = isManual ? lastManualCom : lastAutoCom;
			isFirst = false;
		}
	}
	
	public override void OnDisable () {
		Debug.Log("PopPanelPropShop disable");
		// When online, purchases are sent to the server as the panel closes. The selected entry is
		// kept for its group.
		if (MyGameSetting.isOnline) ManagerReceive.SendPurchaseProp();
		if (showGroup == 0) lastManualCom = ComProps.current;
		else lastAutoCom = ComProps.current;
	}
	
	public override void OnDestroy () {
		base.OnDestroy();
		ComProps.ClearTable();
		FSActivity.DelEvent( FSActivity.DISCOUNT_PROPS, OnActivityFinished );
	}
		
	public virtual void Update () {
		if (needUpdate) {
			needUpdate = false;
			TraitInfo ti = PlayerTrait.GetTrait(MemberProfile.useCharacter, TraitType.common, 7012);
			if (ti != null) plusRate = PlayerTrait.GetValue(ti);
			else plusRate = 0;
			lastCom.OnActivate(true);
		}
	}

	public virtual void OnEquip (GameObject go) {
		// Tapping on an equipped entry unequips it. Otherwise the item must have a count above 0.
		if (lastCom.spriteEquip.enabled) {
			MemberProfile.EquipItem(lastCom.tc.id, false);
			lastCom.spriteEquip.enabled = false;
			spriteEquip.spriteName = "energylight";
			labelBtnEquip.text = MyTips.GetTip(5003);
			int type = lastCom.ti.type;
			switch (type) {
				case 0 :
					manualEquipID = 0;
					break;
			}
		} else {
			TransferItem tItem = MemberProfile.item[lastCom.tc.id] as TransferItem;
			if (tItem == null || tItem.count <= 0) return;
			int type = lastCom.ti.type;
			switch (type) {
				case 0 :
					// Before a manual prop is equipped, the one in manualEquipID is unequipped.
					// Auto props are not limited this way.
					if (manualEquipID > 0) {
						ComProps sCom = currentTable[manualEquipID] as ComProps;
						if (sCom != null) {
							MemberProfile.EquipItem(sCom.tc.id, false);
							sCom.spriteEquip.enabled = false;
						}
					}
					manualEquipID = lastCom.tc.id;
					break;
			}
			MemberProfile.EquipItem(lastCom.tc.id, true);
			lastCom.spriteEquip.enabled = true;
			spriteEquip.spriteName = "select1";
			labelBtnEquip.text = MyTips.GetTip(5004);
		}
	}
	
	public virtual void OnPurchase1 (GameObject go) { Purchase(0); }
	public virtual void OnPurchase2 (GameObject go) { Purchase(1); }
	public virtual void OnClickBack (GameObject go) {
		PopPanelPrepare.Active();
		OnClose(null);
	}
	
	/// <summary>
	/// purchaseType is the button slot, 0 or 1. tc.purchaseType for that slot picks the gold path
	/// (1) or the gem path (2), and either charges the discounted real_price.
	/// </summary>
	public virtual void Purchase (int purchaseType) {
		bool isSuccess = false;
		TableCommodity tc = lastCom.tc;
		int pType = tc.purchaseType[purchaseType];
		if( pType == 1 ){
			isSuccess = MemberProfile.PurchaseGoldCommodity(tc.id,  tc.oneBuy[purchaseType], real_price[purchaseType]);
		}else if( pType == 2 ){
			isSuccess = MemberProfile.PurchaseGemCommodity(tc.id, tc.oneBuy[purchaseType], real_price[purchaseType]);
		}
		// A failed gold or gem purchase offers the matching IAP dialog. Any other type returns
		// with no dialog.
		if (!isSuccess) {
			int tempType = tc.purchaseType[purchaseType];
			if (tempType == 1) PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7041), MyTips.GetTip(7038), new string[] {MyTips.GetTip(10001), MyTips.GetTip(3025)}, PopPanelIap.OnClickAlertIapGold);
			else if (tempType == 2) PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7042), MyTips.GetTip(7039), new string[] {MyTips.GetTip(10001), MyTips.GetTip(3025)}, PopPanelIap.OnClickAlertIapGem);
			return;
		}
		UIResourcesInfo.self.RefreshGold();
		UIResourcesInfo.self.RefreshGem();
		CacheData.SetCacheCommodityPurchase( tc.id, tc.commodityType[purchaseType] );
		
		TransferItem t = MemberProfile.item[tc.id] as TransferItem;
		bfiEquip.EnableCollider(true);
		bfiEquip.SetColor(Color.white);
		
		labelCount.text = (t != null ? "" + t.count : "0");
		// A newly bought item is equipped at once if it is not equipped already.
		if (!lastCom.spriteEquip.enabled)
			OnEquip( null );

		// After buying item 2004 its second purchase button is hidden. UpdateProps also hides both
		// buttons once 2004 is owned.
		if (tc.id == 2004) goBtnPurchase[1].SetActive(false);
		SoundPlay.PlayOnce(0, "purchase");
	}

	
	public virtual void UpdateProps (ComProps com) {
		TransferItem tItem = MemberProfile.item[com.tc.id] as TransferItem;
		lastCom = com;

		labelName.text = com.desc.name;
		// Vector3.one marks "not captured yet", so the label's original scale is stored on the
		// first call only.
		if (sizeLabelDesc.Equals(Vector3.one)) sizeLabelDesc = labelDesc.cachedTransform.localScale;
		FSTool.ResetLabelSize(labelDesc, sizeLabelDesc);
		labelDesc.text = com.desc.des;
		int maxCount;
		if (showGroup == 1) labelEquipCount.text = "";
		else if (plusRate > 0) {
			// The result is truncated to int. For example, maxCarry 10 with plusRate 20 gives 10 *
			// 1.2 = 12, shown in blue instead of yellow.
			maxCount = (int)(com.ti.maxCarry * (1 + plusRate/100));
			labelEquipCount.text = ColdText.Combine(MyTips.GetTip(5002), "[0000FF]" + maxCount + "[-]");
		} else labelEquipCount.text = ColdText.Combine( MyTips.GetTip(5002), "[FFF002]" + com.ti.maxCarry + "[-]" );

		for (int i = 0; i < 2; i++)
		if (showGroup == 1 || com.tc.oneBuy[i] == 0 || (tItem != null && tItem.id == 2004)) {
			goBtnPurchase[i].SetActive(false);
		} else {
			goBtnPurchase[i].SetActive(true);
			labelBtnPurchaseCount[i].text = "x" + com.tc.oneBuy[i];
			spriteBtnPurchaseGold[i].spriteName = (com.tc.purchaseType[i] != 1) ? "menu_033" : "menu_035";
		}
		
		FSTool.SetIcon(spriteIcon, com.tc.atlasName, com.tc.spriteName);

		if (tItem != null && tItem.isEquip) {
			spriteEquip.spriteName = "select1";
			labelBtnEquip.text = MyTips.GetTip(5004);
		} else {
			spriteEquip.spriteName = "energylight";
			labelBtnEquip.text = MyTips.GetTip(5003);
		}
		
		if (tItem != null && tItem.count > 0) {
			bfiEquip.EnableCollider(true);
			bfiEquip.SetColor(Color.white);
			labelCount.text = "" + tItem.count;
		} else {
			bfiEquip.EnableCollider(false);
			bfiEquip.SetColor(Color.gray);
			labelCount.text = "0";
		}
		
		transSelect.position = com.transform.position;
		// Keeps x and y from the world-position copy and forces local z to -30.
		float z = - 30;
		transSelect.localPosition = new Vector3(transSelect.localPosition.x, transSelect.localPosition.y, z);

		CheckDiscount(com);
	}

	public virtual void CheckDiscount (ComProps com) {
		// The price array is cloned so discounting never changes the table's prices. discount is a
		// percent, and integer division truncates: 300 at 80 gives 240, while 99 at 50 gives 49.
		real_price = (int[])com.tc.price.Clone();
		for (int i = 0; i < real_price.Length; i++){
			if( com.discount[i] < 100 ){
				go_sale_price[i].SetActive(true);
				labelBtnPurchaseGold[i].text = "";
				FSTool.SetTextAndPlayTween( label_sale_org_price[i], "" + real_price[i]);
				real_price[i] = (real_price[i] * com.discount[i]) / 100;
				FSTool.SetTextAndPlayTween( label_sale_price[i], "" + real_price[i]);
			}else{
				labelBtnPurchaseGold[i].text = "" + real_price[i];
				go_sale_price[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Recomputes discounts on every entry, then on the selected one, so real_price and the price
	/// labels drop the sale.
	/// </summary>
	public virtual void OnActivityFinished(CalculateCountDown ccd){
		ComProps.ReCheckAllDiscount();
		CheckDiscount(lastCom);
	}

	public static void Active () {
		if (self == null)
			GameAssetLoad.LoadUI("PopPanelPropShop", false);
		self.gameObject.SetActive(true);
		return;
	}
}
