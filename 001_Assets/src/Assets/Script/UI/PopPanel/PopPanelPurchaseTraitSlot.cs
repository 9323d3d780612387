/*
 * Shows a popup for buying a common trait slot for the current character, with two purchase
 * buttons (levels 0 and 1) priced from TableTraitPrice and optionally discounted by an activity.
 * UpdateUI(slot) must run before any purchase, because it fills ttp and price, which PurchaseGrid
 * reads. A successful charge goes through NotificationServer when online, or straight to
 * NotificationPurchaseFinished offline. NotificationPurchaseFinished reports to PopPanelPrepare,
 * refreshes the currency display and closes. A discount activity event re-runs UpdateUI with the
 * stored slot.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class PopPanelPurchaseTraitSlot : BasePopPanel
{
	// Public
	public UILabel labelContent = null;
	/// <summary>
	/// The button arrays run parallel and are indexed by purchase level; Awake fills entries 0 and
	/// 1, and UpdateUI walks them up to ttp.price.Length.
	/// </summary>
	public UILabel[] labelBtnPurchaseSub = null;
	public UILabel[] labelBtnPurchasePrice = null;
	public UISprite[] spriteBtnPrice = null;
	public GameObject[] go_sale_price;
	public GameObject[] go_sale;
	public UILabel[] label_sale_price;
	public UILabel[] label_sale_org_price;
	[NonSerialized]
	public static PopPanelPurchaseTraitSlot self = null;
	
	// Private
	private TableTraitPrice ttp = null;
	/// <summary>
	/// Button level (0 or 1) chosen last; NotificationPurchaseFinished reads it to pick the
	/// currency and report the level.
	/// </summary>
	private int purchaseLv = 0;
	/// <summary>
	/// Prices actually charged, after any discount.
	/// </summary>
	private int[] price = null;
	/// <summary>
	/// Stays -1 until UpdateUI runs; OnActivityFinished reuses it.
	/// </summary>
	private int _slot = -1;
	
	public override void Awake()
	{
		base.Awake();
		
		self = this;
		
		labelSub.text = MyTips.GetTip( 5023 );
		labelContent.text = MyTips.GetTip( 5024 );
		labelBtnPurchaseSub[0].text = MyTips.GetTip( 5025 );
		labelBtnPurchaseSub[1].text = MyTips.GetTip( 5026 );
		
		// Paired with DelEvent in OnDestroy, so a discount change refreshes the prices while the
		// panel exists.
		FSActivity.AddEvent(FSActivity.DISCOUNT_TRAIT_SLOT, OnActivityFinished);
	}
	
	public override void OnDestroy ()
	{
		if (spriteBtnPrice != null) {
			for (int index = 0; index < spriteBtnPrice.Length; index++) { spriteBtnPrice[index] = null; };
			spriteBtnPrice = null;
		}
		FSActivity.DelEvent(FSActivity.DISCOUNT_TRAIT_SLOT, OnActivityFinished);
	}
	
	public virtual void UpdateUI(int slot)
	{
		_slot = slot;
		
		TableTraitOpen tto = TableTraitOpen.GetData(MemberProfile.useCharacter);
		// The label shows the stored value plus one, so a returned 0 is displayed as 1.
		int tmpLv = tto.GetCommonTraitSlot(slot) + 1;
		labelSub.text = MyTips.GetTip(5013) + tmpLv;
		
		ttp = TableTraitPrice.GetData(slot);
		Debug.Log("slot = " + slot);
		// Cloned so the discount below changes only this copy, while ttp.price keeps the original
		// shown as the crossed-out price.
		price = (int[])ttp.price.Clone();
		
		// Percent per level, read by index i, so it must be at least as long as ttp.price; 100 or
		// more means no sale.
		int[] discount = FSActivity.FetchDiscountForTraitSlot(slot);
		
		for (int i = 0; i < ttp.price.Length; i++)
		{
			if (discount[i] < 100)
			{
				go_sale[i].SetActive(true);
				go_sale_price[i].SetActive(true);
				labelBtnPurchasePrice[i].text = "";
				
				FSTool.SetTextAndPlayTween(label_sale_org_price[i], "" + price[i]);
				// Multiplies before dividing to keep precision, but still truncates: 150 at 85
				// gives 12750 / 100 = 127.
				price[i] = price[i] * discount[i] / 100;
				FSTool.SetTextAndPlayTween(label_sale_price[i], "" + price[i]);
				
			} else {
				go_sale[i].SetActive(false);
				go_sale_price[i].SetActive(false);
				// With no sale, price[i] still equals this table value.
				labelBtnPurchasePrice[i].text = "" + ttp.price[i];
			}
			// Gold purchases get one icon; every other purchase type gets the other.
			spriteBtnPrice[i].spriteName = ttp.purchaseType[i] != (int)TypePurchase.gold ? "menu_033" : "menu_035";
		}
	}
	
	public virtual void NotificationPurchaseFinished()
	{
		// Passes the slot index and the chosen level.
		PopPanelPrepare.self.PurchaseTraitSlotFinished(ttp.index, purchaseLv);
		
		if ( ttp.purchaseType[purchaseLv] == (int)TypePurchase.gold ) UIResourcesInfo.self.RefreshGold();
		else UIResourcesInfo.self.RefreshGem();
		
		OnClose(null);
	}
	
	public virtual void OnClickPurchase1(GameObject go)
	{
		PurchaseGrid(0);
	}
	
	public virtual void OnClickPurchase2(GameObject go)
	{
		PurchaseGrid(1);
	}
	
	public virtual void PurchaseGrid(int lv)
	{
		// Stored before charging because the success path and the server packet read it;
		// PurchaseSlot returns false when the player cannot pay.
		purchaseLv = lv;
		
		// 扣幣
		if ( PlayerTrait.PurchaseSlot(price[purchaseLv], ttp.purchaseType[purchaseLv], TraitType.common, ttp.index, purchaseLv) )
		{
			// Open Grid
			if (MyGameSetting.isOnline) NotificationServer();
			else NotificationPurchaseFinished();
			
			// sound
			SoundPlay.PlayOnce(0, "purchase");
		} 
		else 
		{
			// msg: u don't have puff
			int buyType = ttp.purchaseType[purchaseLv];
			// Gold and gem shortfalls each offer a store alert; any other purchase type shows
			// nothing.
			if (buyType == (int)TypePurchase.gold) {
				PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7041), MyTips.GetTip(7038), new string[]{ MyTips.GetTip(10001), MyTips.GetTip(3025) }, PopPanelIap.OnClickAlertIapGold);
			} 
			else if (buyType == (int)TypePurchase.gem)
			{
				PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7042), MyTips.GetTip(7039), new string[]{ MyTips.GetTip(10001), MyTips.GetTip(3025) }, PopPanelIap.OnClickAlertIapGem);
			}
		}
	}
	
	public virtual void NotificationServer()
	{
		Hashtable pack 		= new Hashtable();
		Hashtable packItem 	= new Hashtable();
		
		pack.Add("token", MemberProfile.token);
		packItem.Add("role_f_id", MemberProfile.useCharacter);
		packItem.Add("grid", ttp.index);
		// The server level is one-based: button 0 sends 1.
		packItem.Add("grid_level", purchaseLv+1);
		
		pack.Add("data", packItem);
		
		ServerCommunicate.CreateCommunicate("TraitGridPurchase", ServerCommunicate.URL.TraitGridPurchase, pack, OnReceiveGridPurchase);
		
		// Local completion runs right after the request is created, not from
		// OnReceiveGridPurchase.
		NotificationPurchaseFinished();
	}
	
	public virtual void OnReceiveGridPurchase(string data)
	{
		LitJson.JsonData jdata = LitJson.JsonMapper.ToObject(data);
		string result = jdata["result"].ToString();
		
	}
	
	public virtual void OnActivityFinished(CalculateCountDown ccd)
	{
		UpdateUI(_slot);
	}
	
	// Static
	public static void Active()
	{
		// The next line expects self to be set by the loaded panel's Awake.
		if(self==null) GameAssetLoad.LoadUI("PopPanelPurchaseTraitSlot", false);
		self.gameObject.SetActive(true);
	}
	
}
