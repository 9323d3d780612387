/*
 * Shows one pending reward entry in the reward popup and grants it when claimed. Set loads the
 * reward row from TableReward and fills the icon, a title chosen by the caller's type and a
 * description chosen by the reward's own type. Every instance adds itself to the static list on
 * Awake. A click, or DirectClick by reward id, grants the reward through GetReward, drops the
 * entry from the list, reports its uid and the remaining count to PopPanelReward, then destroys
 * the object. Set must run before any claim, since GetReward and DirectClick read info.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ComponentRewardInfo : MonoBehaviour
{
    public UISprite spriteIcon;
    public UILabel labelName;
    public UILabel labelDescription;
    public UILabel labelButton;

    /// <summary>
    /// Shared by all entries: each Awake adds one and each claim removes one, so Count is the
    /// number of rewards still waiting.
    /// </summary>
    [System.NonSerialized]
    public static List<ComponentRewardInfo> list = new List<ComponentRewardInfo>();

    /// <summary>
    /// Given back to PopPanelReward on claim and also used for the object name.
    /// </summary>
    private int mUID;
    private int mType;
    /// <summary>
    /// Null until Set runs; both claiming and DirectClick dereference it.
    /// </summary>
    private TableReward info;

    [HideInInspector]
    public GameObject delReceiver;
    [HideInInspector]
    public string delFunctionName;

    public void Awake()
    {
        list.Add(this);
        // 立即領取
        labelButton.text = MyTips.GetTip(4027);
    }

    public void Set(int uID, int rewardID, int type)
    {
        // The object is later renamed "ComAward#" plus uID padded to two digits (7 gives
        // "ComAward#07"), except for two specific reward ids, which get the fixed names #00 and
        // #01.
        mUID = uID;
        mType = type;
        info = TableReward.GetData(rewardID);
        FSTool.SetIcon(spriteIcon, info.atlasName, info.spriteName);
        // Only types 1 to 6 set a title; any other value leaves the label text as it was.
        switch (mType)
        {
            case 1:
                labelName.text = MyTips.GetTip(4011);   // 首次配件
                break;
            case 2:
                labelName.text = MyTips.GetTip(4008);   // 過關獎勵
                break;
            case 3:
                labelName.text = MyTips.GetTip(4009);   // 過關獎勵
                break;
            case 4:
                labelName.text = MyTips.GetTip(4010);   // 首次過關獎勵
                break;
            case 5:
                labelName.text = MyTips.GetTip(4030);   // 挑戰獎勵
                break;
            case 6:
                labelName.text = MyTips.GetTip(4040);   // 膜拜獎勵
                break;
        }

        // Types not listed here, and type 4, leave the description unchanged. For gold with count
        // 500 the text is the tip text, a space, then "500"; for type 7 the count comes first.
        switch (info.type)
        {
            // 配件
            case 1:
                labelDescription.text = TableCommodityDescription.GetData(info.idItem).name + " " + info.count;
                break;
            // 金幣
            case 2:
                labelDescription.text = MyTips.GetTip(3001) + " " + info.count;
                break;
            // 魔石
            case 3:
                labelDescription.text = MyTips.GetTip(3002) + " " + info.count;
                break;
            case 4:
                // SkinChange
                break;
            case 6:                                         // 材料/技能
                labelDescription.text = TableMaterialTranslate.GetData(info.idItem) + " " + info.count;
                break;
            case 7:     // 體力
                labelDescription.text = info.count + " " + MyTips.GetTip(3054);
                break;
        }

        // 修正5行未取回時，資料會錯亂的BUG
        if (rewardID == 190001)
            this.gameObject.name = "ComAward#00";
        else if (rewardID == 190166)
            this.gameObject.name = "ComAward#01";

        else
            this.gameObject.name = "ComAward#" + uID.ToString("00");
    }

    public void OnClickButton(GameObject go)
    {
        // 領取
        SoundPlay.PlayOnce(0, "purchase");

        // Unity destroys the object only at the end of the frame, so detaching it first takes it
        // out of its parent's children at once.
        transform.parent = null;
        GetReward();
        // Removed before the callback so the count passed on excludes this entry; 0 means the last
        // reward was claimed.
        list.Remove(this);
        PopPanelReward.self.OnComDestroy(mUID, list.Count);
        Object.Destroy(this.gameObject);
    }

    public void GetReward()
    {
        // Gold and gem are written to the save and shown on the HUD at once; items, materials and
        // strength only change MemberProfile here, and type 4 grants nothing.
        switch (info.type)
        {
            // 配件
            case 1:
                MemberProfile.PurchaseCommodity(info.idItem, info.count);
                // 將當前選擇的配件設置成null, 待切換時於PanelLobby刷新頁面
                ComProps.current = null;
                break;
            // 金幣
            case 2:
                MemberProfile.gold += info.count;
                GameSaveLoad.SaveGold();
                UIResourcesInfo.self.RefreshGold();
                break;
            // 魔石
            case 3:
                MemberProfile.gem += info.count;
                GameSaveLoad.SaveGem();
                UIResourcesInfo.self.RefreshGem();
                break;
            case 4:
                break;
            case 6: // 材料
                MemberProfile.AddMaterial(info.idItem, info.count);
                break;
            case 7:     // 體力
                MemberProfile.strength += info.count;
                UIResourcesInfo.self.RefreshStrength();
                break;
        }
    }

    /// <summary>
    /// Claims the first entry whose reward row id matches and does nothing if none does. The break
    /// is required because OnClickButton removes that entry from list, which shifts indices and
    /// leaves l too large.
    /// </summary>
    public static void DirectClick(int awardID)
    {
        var l = list.Count;
        for (int i = 0; i < l; i++)
        {
            if (list[i].info.id == awardID)
            {
                list[i].OnClickButton(null);
                break;
            }
        }
    }

}
