/*
 * Tutorial step for buying a trait slot. Btn1 opens the prepare panel, Btn2 opens the trait-slot
 * purchase popup for slot 1 and shows its price, and Btn3 completes the purchase, closes the
 * overlay and opens the next tutorial popup. Each handler hides its own button in goBtn and shows
 * the next one.
 */
using UnityEngine;

public class UITutorialSection4 : MonoBehaviour
{
	public UILabel labelAdventure;
	public UILabel labelBtn2Cost;
	
	public UILabel[] labelPress;
	
	public GameObject[] goBtn;
	
	public UISprite sprite_discount;
	public UILabel label_discount;
	public UILabel label_discount_org;
	public GameObject go_discount;
	
	public void Awake()
	{
		for (int i = 0; i < labelPress.Length; ++i)
			labelPress[i].text = MyTips.GetTip(5035);
		
		labelAdventure.text = MyTips.GetTip(1002);
	}
	
	public void OnClickBtn1(GameObject go)
	{
		PopPanelPrepare.Active();
		
		UICameraMaskController.ChangeAllMask("Tutorial");
		
		goBtn[0].SetActive(false);
		goBtn[1].SetActive(true);
	}
	public void OnClickBtn2(GameObject go)
	{
		PopPanelPurchaseTraitSlot.Active();
		PopPanelPurchaseTraitSlot.self.UpdateUI(1);
		PopPanelPurchaseTraitSlot.self.HideBg();

		goBtn[1].SetActive(false);
		goBtn[2].SetActive(true);

		TableTraitPrice data = TableTraitPrice.GetData(1);
        int[] _discount = FSActivity.FetchDiscountForTraitSlot(1);

        // Element 1 of the discount array is a percent; below 100 the shown price is price[1] *
        // percent / 100, e.g. 300 at 80 gives 240.
        if (_discount[1] < 100)
        {
            labelBtn2Cost.text = string.Empty;
            label_discount_org.text = string.Empty + data.price[1];
            label_discount.text = string.Empty + ((data.price[1] * _discount[1]) / 100);

            go_discount.SetActive(true);
        }
        else
        {
            go_discount.SetActive(false);
            labelBtn2Cost.text = string.Empty + data.price[1];
        }
        
		UICameraMaskController.ChangeAllMask("Tutorial");
	}
	
	public void OnClickBtn3(GameObject go)
	{
		PopPanelPurchaseTraitSlot.self.OnClickPurchase2(null);
		UITutorial.self.Close();
		PopPanelTutorial.Active(0, 11);
		Destroy(gameObject);
	}
}
