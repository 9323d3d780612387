/*
 * Tutorial step that guides the player to buy a specific weapon directly from the weapon shop.
 * Buttons in goBtn are shown one at a time, each click hiding the previous one and showing the
 * next, so the handlers run in order 1 to 4. Start picks the weapon and ends the step early if it
 * already has a level. OnClickBtn2 stores the discount that OnClickBtn3 checks, while the prices
 * shown are copied from the weapon shop's own labels.
 */
using UnityEngine;

public class UITutorialSection5 : MonoBehaviour
{
    public UILabel labelBtn0;
    public UILabel labelBtn1Sub;
    public UILabel labelBtn1Lv;

    public UISprite spriteBtn1;
    public UISprite spriteBtn2;

    public UILabel labelBtn3Sub;
    public UILabel labelBtn3Cost;

    public UILabel[] labelPress;
    public GameObject[] goBtn;

    public UISprite sprite_discount;
    public UISprite sprite_discount_wpna;
    public UISprite sprite_discount_wpn;
    public UILabel label_discount;
    public UILabel label_discount_org;
    public GameObject go_discount;

    /// <summary>
    /// Percent of full price; stays 100 unless OnClickBtn2 reaches the branch that fetches the
    /// discount.
    /// </summary>
    int _discount = 100;
    int idWeapon;

    public void Awake()
    {
        for (int i = 0; i < labelPress.Length; ++i)
            labelPress[i].text = MyTips.GetTip(5035);

        labelBtn0.text = MyTips.GetTip(1002);
    }

    public void Start()
    {
        // The character id divided by 10000 selects between two fixed weapon ids; e.g. 6040001
        // gives 604 and so the first id.
        idWeapon = MemberProfile.useCharacter / 10000 == 604 ? 3030201 : 3030251;

        if (MemberProfile.GetWeaponLv(idWeapon) > 0)
        {
            UITutorial.self.Close();
            PopPanelTutorial.Active(0, 21);
            Destroy(gameObject);
        }
        else
        {
            sprite_discount.enabled = FSActivity.HaveDiscountForPrepare();
        }
    }

    public void OnDestroy()
    {
        spriteBtn1 = null;
        spriteBtn2 = null;

        sprite_discount = null;
        sprite_discount_wpna = null;
        sprite_discount_wpn = null;
    }

    public void OnClickBtn1(GameObject go)
    {
        PopPanelPrepare.Active();
        UICameraMaskController.ChangeAllMask("Tutorial");

        labelBtn1Sub.text = PopPanelPrepare.self.labelWeaponSub[0].text;
        labelBtn1Lv.text = PopPanelPrepare.self.labelWeaponLv[0].text;
        // Copies the icon sprite and atlas from the prepare panel's first weapon slot, so the hint
        // matches what the panel shows.
        spriteBtn1.spriteName = PopPanelPrepare.self.spriteWeaponIcon[0].spriteName;
        spriteBtn1.atlas = PopPanelPrepare.self.spriteWeaponIcon[0].atlas;

        goBtn[0].SetActive(false);
        goBtn[1].SetActive(true);

        sprite_discount_wpna.enabled = FSActivity.HaveDiscountForUpgradeWpn();
    }

    public void OnClickBtn2(GameObject go)
    {
        PopPanelPrepare.self.OnClickWeaponA(null);
        UICameraMaskController.ChangeAllMask("Tutorial");

        goBtn[1].SetActive(false);
        if (MyCharacterInfo.current.equipWeapon[0] != idWeapon)   // 如果是同一種武器 無須切換
        {
            FSTool.SetWeaponIcon(idWeapon, spriteBtn2);
            goBtn[2].SetActive(true);

            // Adds an extra UIButtonScale beside the first one under goBtn[2], so pressing it
            // scales the weapon object to 1.15.
            UIButtonScale buttonScale = (UIButtonScale)goBtn[2].GetComponentInChildren(typeof(UIButtonScale)).gameObject.AddComponent(typeof(UIButtonScale));
            buttonScale.tweenTarget = (ComWeapon.table[idWeapon] as ComWeapon).transform;
            buttonScale.duration = 0.1f;
            buttonScale.hover = Vector3.one;
            buttonScale.pressed = new Vector3(1.15f, 1.15f, 1.15f);
            
            
            int[] data = FSActivity.FetchDiscountForUpgradeWpn(idWeapon);
            _discount = data[0];
            sprite_discount_wpn.enabled = _discount < 100;  

            
        }
        else
        {
            // In this branch no later button is activated and the discount stays at its default.
            Debug.LogWarning("*UITutorialSection5 Warning - already own weapon : " + idWeapon);
        }
    }

    public void OnClickBtn3(GameObject go)
    {
        // Selecting the weapon first fills the shop labels that the next lines copy into this
        // overlay.
        PopPanelWeaponShop.self.AssignSelect(idWeapon);
        labelBtn3Sub.text = PopPanelWeaponShop.self.labelBtnDirect.text;

        if (_discount < 100)
        {
            labelBtn3Cost.text = string.Empty;

            FSTool.SetTextAndPlayTween(label_discount, PopPanelWeaponShop.self.label_sale_price[1].text);
            FSTool.SetTextAndPlayTween(label_discount_org, PopPanelWeaponShop.self.label_sale_org_price[1].text);
            
            go_discount.SetActive(true);
        }
        else
        {
            labelBtn3Cost.text = PopPanelWeaponShop.self.labelBtnDirect_Price.text;
        }
        
        goBtn[2].SetActive(false);
        goBtn[3].SetActive(true);
    }

    public void OnClickBtn4(GameObject go)
    {
        PopPanelWeaponShop.self.OnDirect(null);
        UITutorial.self.Close();
        PopPanelTutorial.Active(0, 14);
        Destroy(gameObject);
    }
}
