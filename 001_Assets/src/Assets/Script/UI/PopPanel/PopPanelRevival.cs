/*
 * Revive popup shown during play. On enable it lists dropped materials from GamePlay in the
 * available slots and prices the revive in gems, applying any revive discount. Buying deducts
 * gems, tells the server when online, sets the static isRevive flag and closes. A gem shortfall
 * opens the gem store alert instead. A discount activity event recomputes the price.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PopPanelRevival : BasePopPanel
{
	// Public
	public UILabel labelDesc = null;
	public UILabel labelTitleMaterial = null;
	public UILabel[] labelMaterial = null;
	public UILabel[] label_mat_amount;
	public UISprite[] spriteMaterial = null;
	public GameObject[] go_mat;
	public UILabel labelBtn = null;
	public UILabel labelBtnPrice = null;
	public UILabel label_discount_price;
	public UILabel label_discount_price_org;
	public UISprite sprite_discount;
	public GameObject go_discount_price;
	[NonSerialized]
	public static bool isRevive = false;
	[NonSerialized]
	public static PopPanelRevival self = null;
	
	// Private
	private bool vipRevival;
	/// <summary>
	/// Gem price actually charged, after discount.
	/// </summary>
	private int real_price;
	
	
	public override void Awake()
	{
		base.Awake();
		
		labelSub.text = MyTips.GetTip(7022);
		labelDesc.text = MyTips.GetTip(7023);
		labelBtn.text = MyTips.GetTip(3024);
		labelTitleMaterial.text = MyTips.GetTip(6013);
		
		vipRevival = VIP.FetchLocalFightRevival();
		
		self = this;
		FSActivity.AddEvent(FSActivity.DISCOUNT_REVIVE, OnActivityFinished);
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		
		Dictionary<int, int> mDropWeapon = GamePlay.self.GetMaterial();
		if ( mDropWeapon.Count > 0 ) {
			
			int index = 0;
			foreach(KeyValuePair<int, int> data in mDropWeapon) {
				// More materials than label slots: logs and stops, so extra entries are not shown.
				if(index>=labelMaterial.Length) {
					Debug.Log("*PopPanelRevival OnEnable Warning : Too much material "+mDropWeapon.Count );
					break;
				}
				
				// The key's last digit gives the level and the rest picks the icon: key 123 shows
				// "Lv4" with icon "Loot_12".
				labelMaterial[index].text = "Lv" + (data.Key%10+1);
				label_mat_amount[index].text = "x" + data.Value;
				FSTool.SetIcon(spriteMaterial[index], "Loot", "Loot_"+(data.Key/10));
				
				go_mat[index].SetActive(true);
				index++;
			}
			
		}
		
		CheckDiscount();
	}
	
	public override void OnDestroy ()
	{
		base.OnDestroy ();
		
		if (spriteMaterial != null) {
			for (int index = 0; index < spriteMaterial.Length; index++) { spriteMaterial[index] = null; };
		}
		sprite_discount = null;
		
		FSActivity.DelEvent(FSActivity.DISCOUNT_REVIVE, OnActivityFinished);
	}
	
	public virtual void CheckDiscount ()
	{
		int discount = FSActivity.FetchDiscountForRevive();
		real_price = GameConst.gemForRevive;
		if (discount < 100)
		{
			labelBtnPrice.text = "";
			
			// set discount
			FSTool.SetTextAndPlayTween(label_discount_price_org, "" + real_price);
			// Integer math: 50 gems at 80 gives 40; 45 at 85 gives 3825 / 100 = 38.
			real_price = real_price * discount / 100;
			FSTool.SetTextAndPlayTween(label_discount_price, "" + real_price);
			
			sprite_discount.enabled = true;
			
			go_discount_price.SetActive(true);
			
		} else {
			go_discount_price.SetActive(false);
			labelBtnPrice.text = "" + real_price;
			
			sprite_discount.enabled = false;
		}
	}
	
	public virtual void OnClickPurchase(GameObject go)
	{
		// Returns false when the player lacks the gems.
		if ( MemberProfile.PurchaseWithGem(real_price) )
		{
			// Only the server call depends on online mode; isRevive is set either way.
			if (MyGameSetting.isOnline) ManagerReceive.SendRevival();
			isRevive = true;
			OnClose(null);
		}
		else 
		{
			// msg: u don't have puff
			PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7042), MyTips.GetTip(7039), new string[]{ MyTips.GetTip(10001), MyTips.GetTip(3025) }, PopPanelIap.OnClickAlertIapGem);
		}
	}
	
	public virtual void OnActivityFinished (CalculateCountDown ccd)
	{
		CheckDiscount();
	}
	
	public static void Active()
	{
		if(self==null) GameAssetLoad.LoadUI("PopPanelRevival", false);
		self.gameObject.SetActive(true);
	}
}
