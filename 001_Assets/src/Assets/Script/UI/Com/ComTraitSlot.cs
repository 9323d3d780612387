/*
 * Drives one trait slot button: UpdateContent stores the slot's TraitInfo, type and opening level
 * and picks which child objects are shown, and later calls read those stored values. For type 1
 * slots, OnClick routes by trait and lv to the purchase panel, the learn panel or an upgrade
 * alert. It routes every other type to the unique-trait panel. The upgrade alert's answer comes
 * back to OnAskUpgradeSlot. That method spends the price that OnClick computed and stored in
 * upgrade_price, so the two must run in that order. SelfCheck and LearnFinished refresh the slot
 * after a level change or a learned trait.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ComTraitSlot : MonoBehaviour
{
    public UISprite spriteIcon;
    public UISprite spriteLv;
    public GameObject goLock;
    public GameObject goAdd;
    public GameObject goNew;

    /// <summary>
    /// Set only by UpdateContent; OnClick, PurchaseFinished, LearnFinished and SelfCheck read it,
    /// so UpdateContent must run before any of them.
    /// </summary>
    private TraitInfo mInfo;

    /// <summary>
    /// Type 1 slots can be bought, upgraded and learned into; any other value is used as the trait
    /// id itself (icon and mInfo.trait in UpdateContent).
    /// </summary>
    private int mType;
    private int mOpenLv;
    /// <summary>
    /// Computed in OnClick from price row index 1 and the discount, then spent by OnAskUpgradeSlot.
    /// </summary>
    private int upgrade_price;
    private PopPanelAlertMessage panel_alert;

    public void OnDestroy()
    {
        spriteIcon = null;
        spriteLv = null;
        goLock = null;
    }

    public void OnClick()
    {
        // Trait 0 is an empty slot: lv -1 means not bought yet (panel only for type 1), lv 1 opens
        // learning at level 1, and any other lv (such as 0) offers the upgrade alert.
        switch (mInfo.trait)
        {
        case 0:
            if (mInfo.lv == -1)
            {
                if (mType == 1)
                {
                    PopPanelPurchaseTraitSlot.Active();
                    PopPanelPurchaseTraitSlot.self.UpdateUI(mInfo.index);
                }
            }
            else if (mInfo.lv == 1)
            {
                PopPanelLearnTrait.Active();
                PopPanelLearnTrait.self.UpdateUI(mInfo.index, 1, 0);

            }
            else
            {
                TableTraitPrice price_data = TableTraitPrice.GetData(mInfo.index);

                int[] discount = FSActivity.FetchDiscountForTraitSlot(mInfo.index);
                upgrade_price = price_data.price[1];
                // Integer percentage with truncation: price 150 at discount 75 gives 11250 / 100 =
                // 112; a discount of 100 or more keeps the full price.
                if (discount[1] < 100)
                    upgrade_price = (upgrade_price * discount[1]) / 100;

                // The original price is always passed; the discounted price is passed only when a
                // discount applies, otherwise an empty string. The chosen button index goes to
                // OnAskUpgradeSlot.
                panel_alert = PopPanelAlertMessage.ActivePurchase(5001, MyTips.GetTip(5022), MyTips.GetTip(5027), new string[] { MyTips.GetTip(3024), MyTips.GetTip(15) }, "" + price_data.price[1], discount[1] >= 100 ? string.Empty : "" + upgrade_price, price_data.purchaseType[1], true, OnAskUpgradeSlot);
            }
            break;
        default:
            if (mType == 1)
            {
                PopPanelLearnTrait.Active();
                PopPanelLearnTrait.self.UpdateUI(mInfo.index, mInfo.lv, mInfo.trait);
            }
            else
                PopPanelUniqueTrait.Active(mInfo.trait);
            break;
        }
    }

    public void OnAskUpgradeSlot(int button)
    {
        // Button 0 confirms the upgrade; button 1 declines and opens learning at level 0 instead.
        switch (button)
        {
        case 0:
            TableTraitPrice price_data = TableTraitPrice.GetData(mInfo.index);
            // Pays the discounted upgrade_price in the currency named by purchaseType[1]; on
            // success the slot becomes level 1 and the learn panel opens at that level.
            if (PlayerTrait.PurchaseSlot(upgrade_price, price_data.purchaseType[1], TraitType.common, mInfo.index, 1))
            {
                // The server is told only when online; the local slot is updated either way.
                if (MyGameSetting.isOnline == true)
                    NotificationServer();
                PurchaseFinished(1);
                PopPanelLearnTrait.Active();
                PopPanelLearnTrait.self.UpdateUI(mInfo.index, 1, 0);
                UIResourcesInfo.self.RefreshGem();
            }
            else
            {
                // On a failed payment, currency type 1 or 2 shows a top-up alert wired to the
                // matching PopPanelIap handler; other types show nothing.
                switch (price_data.purchaseType[1])
                {
                case 1:
                    PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7041), MyTips.GetTip(7038), new string[] { MyTips.GetTip(10001), MyTips.GetTip(3025) }, PopPanelIap.OnClickAlertIapGold);
                    break;
                case 2:
                    PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7042), MyTips.GetTip(7039), new string[] { MyTips.GetTip(10001), MyTips.GetTip(3025) }, PopPanelIap.OnClickAlertIapGem);
                    break;
                }
            }
            break;
        case 1:
            PopPanelLearnTrait.Active();
            PopPanelLearnTrait.self.UpdateUI(mInfo.index, 0, 0);
            break;
        }
    }

    public void NotificationServer()
    {
        Hashtable table = new Hashtable();
        Hashtable subTable = new Hashtable();

        table.Add("token", MemberProfile.token);
        subTable.Add("role_f_id", MemberProfile.useCharacter);

        subTable.Add("grid", mInfo.index);
        // Fixed at 2, which matches the star shown after PurchaseFinished(1), since the sprite
        // uses lv + 1.
        subTable.Add("grid_level", 2);

        table.Add("data", subTable);

        ServerCommunicate.CreateCommunicate("TraitGridPurchase", ServerCommunicate.URL.TraitGridPurchase, table, new ServerCommunicate.OnReceive[] { OnReceiveGridPurchase });
    }

    public void OnReceiveGridPurchase(string data)
    {
    }

    public void PurchaseFinished(int lv)
    {
        // Star sprite names are 1-based: lv 1 selects "SkillStar_Lv2".
        spriteLv.spriteName = "SkillStar_Lv" + (lv + 1);
        spriteLv.gameObject.SetActive(true);
        goNew.SetActive(false);
        goAdd.SetActive(true);
        mInfo.lv = lv;
    }

    /// <summary>
    /// Only type 1 slots that are still empty are redrawn, unlocked when characterLv + 1 reaches
    /// mOpenLv (openLv 5 unlocks at characterLv 4). Returns true only for non-type-1 slots.
    /// </summary>
    public bool SelfCheck(int characterLv)
    {
        if (mType == 1)
        {
            if (mInfo.trait == 0)
                UpdateContent(mInfo, mType, mOpenLv, characterLv + 1 >= mOpenLv);
        }
        else
            return true;

        return false;
    }

    /// <summary>
    /// Fills a type 1 slot holding trait 0 or less with the learned trait and returns false; any
    /// other slot is left as is and true is returned.
    /// </summary>
    public bool LearnFinished(int trait)
    {
        if (mType == 1 && mInfo.trait <= 0)
        {
            spriteIcon.gameObject.SetActive(true);
            goAdd.SetActive(false);
            FSTool.SetTraitIcon(trait, spriteIcon);
            mInfo.trait = trait;
        }
        else return true;

        return false;
    }

    public int GetSlotID()
    {
        return mInfo.index;
    }

    public void UpdateContent(TraitInfo info, int type, int openLv, bool canTouch)
    {
        mInfo = info;
        mType = type;
        mOpenLv = openLv;

        // Type 1 states: trait -1 is fully locked; trait 0 with lv >= 0 shows the add marker and
        // star; trait 0 with negative lv shows the new marker when touchable; any other trait
        // shows its icon and star.
        switch (type)
        {
            case 1:
                // Slots below the opening level get no collider, so they ignore clicks.
                collider.enabled = canTouch;

                if (mInfo.trait == -1)
                {
                    spriteIcon.gameObject.SetActive(false);
                    spriteLv.gameObject.SetActive(false);
                    goAdd.SetActive(false);
                    goNew.SetActive(false);
                    goLock.SetActive(true);
                }
                else
                {
                    goLock.SetActive(!canTouch);
                    if (mInfo.trait == 0)
                    {
                        spriteIcon.gameObject.SetActive(false);
                        if (mInfo.lv >= 0)
                        {
                            goAdd.SetActive(true);
                            goNew.SetActive(false);
                            spriteLv.gameObject.SetActive(true);
                            spriteLv.spriteName = "SkillStar_Lv" + (mInfo.lv + 1);
                        }
                        else
                        {
                            goAdd.SetActive(false);
                            goNew.SetActive(canTouch);
                            spriteLv.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        goAdd.SetActive(false);
                        goNew.SetActive(false);
                        spriteIcon.gameObject.SetActive(true);
                        FSTool.SetTraitIcon(mInfo.trait, spriteIcon);
                        spriteLv.gameObject.SetActive(true);
                        spriteLv.spriteName = "SkillStar_Lv" + (mInfo.lv + 1);
                    }
                }
                break;
            // Fixed-trait slots always take clicks and show the type's icon, grayed with a lock
            // while trait is -1.
            default:
                collider.enabled = true;
                spriteIcon.gameObject.SetActive(true);
                FSTool.SetTraitIcon(mType, spriteIcon);
                if (mInfo.trait == -1)
                {
                    goLock.SetActive(true);
                    spriteIcon.color = Color.gray;
                }
                else
                {
                    goLock.SetActive(false);
                    spriteIcon.color = Color.white;
                }

                // Storing the type as the trait sends later clicks to OnClick's default branch,
                // which opens the unique-trait panel with this id.
                mInfo.trait = type;
                break;
        }
    }

    /// <summary>
    /// Editor-only wiring: removes every UIButtonActivate on this object, then links spriteIcon,
    /// goLock and spriteLv from named children of "SkillBook" and writes index + 1 into the "cram"
    /// label.
    /// </summary>
    public void EditorSet(int index)
    {
        if (!Application.isEditor)
            return;

        //delete all UIButtonActivate
        UIButtonActivate[] activeButtons = this.transform.GetComponents<UIButtonActivate>();
        foreach (UIButtonActivate child in activeButtons)
            DestroyImmediate(child);

        foreach (Transform transform in this.transform)
        {
            string name = transform.name;
            //find SkillBook
            if (name == "SkillBook")
            {
                foreach (Transform child in transform)
                {
                    string childName = child.name;

                    //link every var
                    if (childName == "addskill"){}
                    else if (childName == "caplv"){}
                    else if (childName == "cram")
                    {
                        //cram -> num
                        (child.GetComponent(typeof(UILabel)) as UILabel).text = "" + (index + 1);
                    }
                    else if (childName == "iconskill")
                        spriteIcon = child.GetComponent(typeof(UISprite)) as UISprite;
                    else if (childName == "locked")
                        goLock = child.gameObject;
                    else if (childName == "SkillLvStar")
                        spriteLv = child.GetComponent(typeof(UISprite)) as UISprite;
                }
            }
        }
    }

    public void Main()
    {
    }
}
