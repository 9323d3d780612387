/*
 * Offers the shield for the character in use as a timed pop-up with a decline button. Active loads
 * or re-shows the single instance and calls CheckVisible. CheckVisible closes the panel if the
 * shield is already bought or its named countdown is still running; otherwise it starts that
 * countdown and leaves the panel open. UpdatePrice sets the gem price on each enable and on
 * discount activity events. OnClickPurchase spends that price and records the purchase.
 */
using UnityEngine;
using System;
using LitJson;

[Serializable]
public class PopPanelShieldShop2 : BasePopPanel {
	public UILabel labelDesc = null;
	public UILabel label_btn = null;
	public UILabel labelBtnPrice = null;
	public UILabel label_btn_no;
	public UILabel label_discount_price_org;
	public UILabel label_discount_price;
	public GameObject go_discount_price;
	public GameObject go_discount;
	
	[NonSerialized]
	public static PopPanelShieldShop2 self = null;
	
	private UITweener[] twsEnable = null;
	
	// Private
	private MyCharacterInfo info = null;
	private int real_price;
	/// <summary>
	/// Fetched by name the first time CheckVisible needs it and reused afterwards.
	/// </summary>
	CalculateCountDown ccd_visible;

	public override void Awake() {
		base.Awake();
		
		self = this;
		
		labelSub.text = MyTips.GetTip( 5041 );
		labelDesc.text = MyTips.GetTip( 5043 );
		label_btn.text = MyTips.GetTip( 3024 );
		label_btn_no.text = MyTips.GetTip( 5044 );
		
		// Removed again in OnDestroy; each discount activity signal refreshes the price shown.
		FSActivity.AddEvent(FSActivity.DISCOUNT_SHIELD, OnActivityFinished);
	}

	public override void OnEnable() {
		base.OnEnable();
		
		if (twsEnable == null) twsEnable = gameObject.GetComponents<UITweener>();
		else {
			for (int i = 0; i < twsEnable.Length; i++) {
				twsEnable[i].Reset();
				twsEnable[i].Play(true);
			}
		}
		UpdatePrice();
	}
	
	public override void OnDisable() {
		base.OnDisable();
		// CheckVisible reloads info, so it must run after each enable before a purchase reads it.
		info = null;
	}
	
	public override void OnDestroy ()
	{
		base.OnDestroy ();
		FSActivity.DelEvent(FSActivity.DISCOUNT_SHIELD, OnActivityFinished);
	}
	
	public virtual void OnClickPurchase(GameObject go) {

		if ( MemberProfile.PurchaseWithGem(real_price) )
		{
			SoundPlay.PlayOnce(0, "purchase");
			
			if (MyGameSetting.isOnline) ManagerReceive.SendPurchaseShield(info.id);
			
			PopPanelPrepare.PurchasedShield();
			UIResourcesInfo.self.RefreshGem();
			info.purchasedShield = true;
			
			OnClose(null);
		}
		else 
		{
			// msg: u don't have puff
			PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7042), MyTips.GetTip(7039), new string[]{ MyTips.GetTip(10001), MyTips.GetTip(3025) }, PopPanelIap.OnClickAlertIapGem);
		}
	}

	public virtual void UpdatePrice ()
	{
		int discount = FSActivity.FetchDiscountForShield();
		real_price = GameConst.priceForShield;
		if (discount < 100)
		{
			go_discount.SetActive(true);
			go_discount_price.SetActive(true);
			
			labelBtnPrice.text = "";
			
			// set discount
			FSTool.SetTextAndPlayTween(label_discount_price_org, "" + real_price);
			// Integer percentage with truncation: a price of 50 at discount 90 gives 4500 / 100 =
			// 45.
			real_price = real_price * discount / 100;
			FSTool.SetTextAndPlayTween(label_discount_price, "" + real_price);
		} else {
			labelBtnPrice.text = "" + real_price;
			go_discount.SetActive(false);
			go_discount_price.SetActive(false);
		}
	}
	
	public virtual void CheckVisible ()
	{
		// The character comes from MemberProfile.useCharacter rather than from an id passed in by
		// the caller.
		info = MyCharacterInfo.GetData( MemberProfile.useCharacter );
		if ( info != null && info.purchasedShield ) {
			OnClose(null);
			
		} else {
			if (ccd_visible == null) ccd_visible = CalculateCountDown.Get("PopPanelShieldShop2", true);
			// A countdown that is already running closes the panel instead, which limits how often
			// the offer stays on screen.
			if (!ccd_visible.enabled) ccd_visible.StartCountDown(0, 3600 * 4);		// 四小時後結束
			else OnClose(null);
		}
	}
	
	public virtual void OnActivityFinished (CalculateCountDown ccd)
	{
		UpdatePrice();
	}
	
	// Static
	public static void Active() {
		// A freshly loaded panel is not activated here; only an existing instance is re-shown
		// before the visibility check.
		if(self==null) GameAssetLoad.LoadUI("PopPanelShieldShop2", false);
		else self.gameObject.SetActive(true);
		self.CheckVisible();
		
	}	
}
