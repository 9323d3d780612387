/*
 * Tutorial step that walks the player through the prepare panel, the weapon-slot view and the
 * weapon shop to buy a first level of the current character's weapon. The four objects in goBtn
 * act as a sequence: each click handler hides its own button and shows the next, so the handlers
 * run in order 1 to 4. Start ends the step at once if that weapon already has a level. OnClickBtn2
 * stores the upgrade discount that ShowBtn4 later uses to price the cost label.
 */
using UnityEngine;

public class UITutorialSection3 : MonoBehaviour
{
    public UILabel labelAdventure;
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
    /// Weapon tied to the selected character; set in Start and used by the later steps.
    /// </summary>
    int idWeapon;
    /// <summary>
    /// Percent of the full price to charge; 100 means no discount and stays so until OnClickBtn2
    /// fetches the real value.
    /// </summary>
    int _discount = 100;

    public void Awake()
    {
        for (int i = 0; i < labelPress.Length; ++i)
            labelPress[i].text = MyTips.GetTip(5035);

        labelAdventure.text = MyTips.GetTip(1002);
    }

    public void Start()
    {
        int idCharacter = MemberProfile.useCharacter;
        idWeapon = TableCharacter.GetData(idCharacter).idWeapon;

        // A weapon that already has a level skips the rest of this step: the overlay closes, a
        // different tutorial popup opens and this object is destroyed.
        if (MemberProfile.GetWeaponLv(idWeapon) > 0)
        {
            UITutorial.self.Close();
            PopPanelTutorial.Active(0, 20);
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
        sprite_discount_wpn = null;
        sprite_discount_wpna = null;
    }

    public void OnClickBtn1(GameObject go)
    {
        PopPanelPrepare.Active();
        UICameraMaskController.ChangeAllMask("Tutorial");

        labelBtn1Sub.text = PopPanelPrepare.self.labelWeaponSub[0].text;
        labelBtn1Lv.text = PopPanelPrepare.self.labelWeaponLv[0].text;
        FSTool.SetWeaponIcon(MyCharacterInfo.current.equipWeapon[0], spriteBtn1);

        sprite_discount_wpna.enabled = FSActivity.HaveDiscountForUpgradeWpn();

        goBtn[0].SetActive(false);
        goBtn[1].SetActive(true);
    }

    public void OnClickBtn2(GameObject go)
    {
        PopPanelPrepare.self.OnClickWeaponA(null);
        UICameraMaskController.ChangeAllMask("Tutorial");

        int[] data = FSActivity.FetchDiscountForUpgradeWpn(idWeapon);
        _discount = data[0]; // data[0] is discount for weapon upgrade

        sprite_discount_wpn.enabled = _discount < 100;   // = 0 also return true;

        if (MyCharacterInfo.current.equipWeapon[0] != idWeapon)   // 如果是同一種武器 無須切換
        {
            FSTool.SetWeaponIcon(idWeapon, spriteBtn2);
            goBtn[2].SetActive(true);

            // Adds a second UIButtonScale beside the first one found under goBtn[2], so pressing
            // that button also scales the weapon object to 1.15.
            UIButtonScale buttonScale = (UIButtonScale)goBtn[2].GetComponentInChildren(typeof(UIButtonScale)).gameObject.AddComponent(typeof(UIButtonScale));
            buttonScale.tweenTarget = (ComWeapon.table[idWeapon] as ComWeapon).transform;
            buttonScale.duration = 0.1f;
            buttonScale.hover = Vector3.one;
            buttonScale.pressed = new Vector3(1.15f, 1.15f, 1.15f);
        }
        else
        {
            ShowBtn4();
        }

        goBtn[1].SetActive(false);
    }


    public void OnClickBtn3(GameObject go)
    {
        PopPanelWeaponShop.self.AssignSelect(idWeapon);

        goBtn[2].SetActive(false);
        ShowBtn4();
    }

    public void OnClickBtn4(GameObject go)
    {
        PopPanelWeaponShop.self.OnUseMat(null);
        UITutorial.self.Close();
        PopPanelTutorial.Active(0, 8);
        Destroy(gameObject);
    }

    public void ShowBtn4()
    {
        goBtn[3].SetActive(true);

        labelBtn3Sub.text = MyTips.GetTip(5031);
        int _nextLv = MemberProfile.GetWeaponLv(idWeapon) + 1;
        // With weapon level 0 the next level is 1, so 90 * 1 * 1.1 = 99, and the next line rounds
        // down to a multiple of 20, giving 80.
        int _needCoin = (int)(90 * _nextLv * (1 + _nextLv / 10f));
        _needCoin = _needCoin - (_needCoin % 20);

        if (_discount < 100)
        {
            labelBtn3Cost.text = string.Empty;

            // Integer math keeps the discounted price whole; for example, a cost of 80 at 80
            // percent shows 64 beside the original 80.
            FSTool.SetTextAndPlayTween(label_discount, string.Empty + ((_needCoin * _discount) / 100));
            FSTool.SetTextAndPlayTween(label_discount_org, string.Empty + _needCoin);

            go_discount.SetActive(true);
        }
        else
        {
            labelBtn3Cost.text = _needCoin.ToString();
        }
    }
}
