/*
 * Shows one VIP upgrade card and sells it for gems. Set resets the description tweens, picks the
 * title and description from the card's type and index, and draws one of three states: 0 locked, 1
 * purchasable or 2 purchased. The purchasable state runs CheckDiscount, which leaves the price in
 * real_price. OnClickPurchase charges that price, raises the VIP counter for the type, redraws the
 * card as purchased and tells PopPanelVIP.
 */
using UnityEngine;

[System.Serializable]
public class ComVIPPurchase : MonoBehaviour
{
	public UISprite				spriteBg;
	public UISprite				spriteIcon;
	public UISprite				spriteBook;
	public UILabel				labelBtnPrice;
	public UILabel				labelPurchased;
	public UILabel				labelTitle;
	public UILabel				labelDesc;

	public Color				colorBGPurchased;
	public Color				colorBookCanPurchase;
	public Color				colorTitleLocked;
	public Color				colorTitleCanPurchase;
	public Color				colorTitlePurchased;
	
	public GameObject			goBtnLocked;
	public GameObject			goBtnPurchase;
	
	public TweenScale			twsDesc;
	public TweenColor			twcDesc;
	
	public GameObject			go_discount;
	public UILabel				label_discount_price;
	public UILabel				label_discount_price_org;
	public GameObject			go_discount_price;

	/// <summary>
	/// Position within the type; combined as mType * 5 + index, so type 1 index 2 gives icon
	/// "CreasS_08" and title tip 1027.
	/// </summary>
	public int					index;
	[HideInInspector]
	public int					real_price;
	
	private int					mType;
	/// <summary>
	/// The state last passed to Set; ReCheckDiscount uses it to skip locked and purchased cards.
	/// </summary>
	private int					_state;

	public void OnDestroy()
	{
		spriteBg = null;
		spriteIcon = null;
		spriteBook = null;
		labelBtnPrice = null;
		labelPurchased = null;
		labelDesc = null;
		goBtnLocked = null;
		goBtnPurchase = null;
	}

	public void Reset()
	{
		twsDesc.Reset();
		twsDesc.enabled = false;
		
		twcDesc.Reset();
		twcDesc.enabled = false;
	}

	public void Lock()
	{
		goBtnLocked.SetActive(true);
		goBtnPurchase.SetActive(false);
		spriteIcon.enabled = false;
		labelPurchased.enabled = false;
		
		spriteBg.color = new Color(1, 1, 1);
		spriteBook.spriteName = "TomeLocked";
		spriteBook.color = new Color(1, 1, 1);
		labelTitle.color = colorTitleLocked;
	}
	
	public void OpenPurchase()
	{
		goBtnLocked.SetActive(false);
		goBtnPurchase.SetActive(true);
		
		spriteBg.color = new Color(1, 1, 1);
		spriteIcon.enabled = true;
		spriteIcon.color = colorBookCanPurchase;
		spriteIcon.spriteName = "CreasS_" + (mType * 5 + index + 1).ToString("00");
		spriteBook.color = colorBookCanPurchase;
		spriteBook.spriteName = "GoldenBook";
		labelPurchased.enabled = false;
		labelTitle.color = colorTitleCanPurchase;

		CheckDiscount();
	}
	
	public void FinishedPurchase()
	{
		goBtnLocked.SetActive(false);
		goBtnPurchase.SetActive(false);
		
		spriteBg.color = colorBGPurchased;
		spriteIcon.enabled = true;
		spriteIcon.color = Color.white;
		spriteIcon.spriteName = "CreasS_" + (mType * 5 + index + 1).ToString("00");
		spriteBook.color = Color.white;
		spriteBook.spriteName = "GoldenBook";
		labelPurchased.enabled = true;
		labelPurchased.text = MyTips.GetTip(1060);
		labelTitle.color = colorTitlePurchased;
	}

	public void OnClickPurchase(GameObject go)
	{
		if (MemberProfile.PurchaseWithGem(real_price))
		{
			VIP vip = VIP.GetLocal();
			int power = 0;

			// Type 0 raises Team, 1 Discover, 2 Fight by one; any other type still completes the
			// purchase without raising a counter.
			switch (mType)
			{
				case 0:
					vip.Team = vip.Team + 1;
					power = vip.Team;
					break;
				case 1:
					vip.Discover = vip.Discover + 1;
					power = vip.Discover;
					break;
				case 2:
					vip.Fight = vip.Fight + 1;
					power = vip.Fight;
					break;
			}
			FinishedPurchase();
			VIP.isPurchase = true;
			UIResourcesInfo.self.RefreshGem();
			PopPanelVIP.self.OnPurchaseFinished(index);
		}
		else
			PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7042), MyTips.GetTip(7039), new string[] { MyTips.GetTip(10001), MyTips.GetTip(3025) }, PopPanelIap.OnClickAlertIapGem);
	}

	public void Set(int type, int state)
	{
		Reset();
		
		mType = type;
		_state = state;
		
		labelTitle.text = MyTips.GetTip(mType * 5 + index + 1020);
		labelDesc.text = MyTips.GetTip(mType * 5 + index + 1035);
		
		switch (state)
		{
			case 0:
				Lock();
				break;
			case 1:
				OpenPurchase();
				break;
			case 2:
				FinishedPurchase();
				break;
		}
	}

	public void CheckDiscount()
	{
		int discount = FSActivity.FetchDiscountForVIP(mType, index);
		// Base gem price by type and index, reduced by an integer percentage: 300 gems at discount
		// 70 becomes 210.
		real_price = GameConst.gemForVIP[mType, index];

		if (discount < 100)
		{
			go_discount.SetActive(true);
			go_discount_price.SetActive(true);
			labelBtnPrice.text = string.Empty;

			// The original price is shown before real_price is overwritten with the discounted
			// one.
			FSTool.SetTextAndPlayTween(label_discount_price_org, "" + real_price);
			
			real_price = (real_price * discount) / 100;

			FSTool.SetTextAndPlayTween(label_discount_price, "" + real_price);
		}
		else
		{
			go_discount.SetActive(false);
			go_discount_price.SetActive(false);
			labelBtnPrice.text = "" + real_price;
		}
	}

	public void ReCheckDiscount()
	{
		// Only purchasable cards show a price, so only they are refreshed.
		if (_state == 1)
			CheckDiscount();
	}
	
	public void Main()
	{

	}
}
