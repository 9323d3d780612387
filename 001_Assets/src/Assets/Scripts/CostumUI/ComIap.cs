/*
 * Displays one in-app purchase offer and runs its purchase. UpdateInfo works out the quantity
 * including bonuses and fills the labels. OnClickPurchase points the shared purchase callbacks at
 * this item, shows a wait overlay and starts the purchase. OnFinished or OnNotComplete hides the
 * overlay, and success also credits the quantity that includes the bonuses. ReUpdate reruns
 * UpdateInfo with the stored offer.
 */
using System;
using System.Security.Cryptography;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ComIap : MonoBehaviour
{
    public UILabel labelSub;

    public UILabel label_desc;

    public UILabel label_content;

    public UILabel label_content_sale;

    public UILabel label_price;

    public Color color_price_sale = Utility.FetchColor(69, 238, 89);

    public UISprite spriteIcon;

    public GameObject go_sale;

    public GameObject go_bonus;

    private TableIapInfo _info;

    private int real_quantity;

    private int bonus_first;

    private int bonus_normal;

    public virtual void OnEnable()
    {
        go_sale.SetActive(false);
    }

    public virtual void OnDestroy()
    {
        spriteIcon = null;
    }

    /// <summary>
    /// Bonuses are fetched again, so this picks up any change since the last update.
    /// </summary>
    public virtual void ReUpdate()
    {
        UpdateInfo(_info);
    }

    public virtual void UpdateInfo(TableIapInfo info)
    {
        _info = info;
        // Type 0 takes gold bonuses, and any other type takes gem bonuses.
        if (_info.type != 0)
        {
            bonus_first = FSActivity.FetchIapBonusForFirstGem(_info.id);
        }
        else
        {
            bonus_first = FSActivity.FetchIapBonusForFirstGold(_info.id);
        }
        if (_info.type != 0)
        {
            bonus_normal = FSActivity.FetchIapBonusForNormalGem(_info.id);
        }
        else
        {
            bonus_normal = FSActivity.FetchIapBonusForNormalGold(_info.id);
        }
        // For example, quantity 100 with a first bonus of 50 and a normal bonus of 20 gives 170,
        // which is both the amount credited and the figure in the description.
        real_quantity = _info.quantity + bonus_first + bonus_normal;
        go_bonus.SetActive(bonus_first > 0);
        TableIapTranslate data = TableIapTranslate.GetData(_info.id);
        // With no translation row, the labels, icon and object name keep their previous values.
        if (data == null)
        {
            Debug.LogWarning("*ComIap UpdateInfo warning : Can't find translate = " + _info.id);
        }
        else
        {
            labelSub.text = data.sub;
            label_desc.text = ColdText.Combine(data.content, real_quantity);
            // Shows the base quantity plus the bonus total, such as 100 + 70; with no bonus the
            // suffix is empty.
            label_content.text = ColdText.Combine((_info.type != 0) ? MyTips.GetTip(36) : MyTips.GetTip(35), string.Empty + _info.quantity, (real_quantity == _info.quantity) ? string.Empty : " + " + (bonus_first + bonus_normal));
            label_content_sale.text = string.Empty;
            label_price.text = ColdText.Combine(MyTips.GetTip(37), _info.price);
            FSTool.SetIcon(spriteIcon, _info.atlasName, _info.spriteName);
            this.gameObject.name = "ComIap#" + _info.id;
        }
    }

    public virtual void OnClickPurchase(GameObject go)
    {
        Debug.Log("*ComIap OnClickPurchase : Product = " + _info.id);
        // The callbacks are static, so the item clicked last receives the result.
        MyIap.fun_IapSuccess = OnFinished;
        MyIap.fun_IapCancel = OnNotComplete;
        MyIap.fun_IapFail = OnNotComplete;
        ManagerWaitReceive.Show(PopPanelIap.self.transform, "Camera", "WaitReceive", WaitReceiveLayerOption.assign);
        MyIap.PurchaseProduct(_info.id);
    }

    public virtual void OnFinished(string s)
    {
        Debug.Log("*ComIap OnFinished : " + s);
        ManagerWaitReceive.Hide("Camera");
        int type = _info.type;
        if (type == 0)
        {
            MemberProfile.gold += real_quantity;
            UIResourcesInfo.self.RefreshGold();
        }
        else if (type == 1)
        {
            MemberProfile.gem += real_quantity;
            UIResourcesInfo.self.RefreshGem();
        }
        PluginAppFlyer.trackEvent("purchase_" + ((_info.type != 0) ? "d" : "g"), string.Empty + _info.price);
        MemberProfile.purchased = true;
        // A first-purchase bonus was part of this purchase, so the panel is refreshed.
        if (bonus_first > 0)
        {
            PopPanelIap.self.UpdateInfo();
        }
    }

    public virtual void OnNotComplete()
    {
        Debug.Log("*ComIap OnNotComplete");
        ManagerWaitReceive.Hide("Camera");
    }
}
