/*
 * Fills one trait row from the trait tables, and sends a learn request for the trait it last
 * showed.
 */
using System;
using System.Security.Cryptography;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ComTrait : MonoBehaviour
{
    public UISprite spriteIcon;

    public UISprite spriteCheck;

    public UISprite spriteLv;

    public UILabel labelName;

    public UILabel labelShortDesc;

    public UILabel labelDesc;

    public UILabel labelBtnLearn;

    public GameObject goBtnLearn;

    public UIDragPanelContents dpc;

    private int mTrait;

    public virtual void OnDestroy()
    {
        spriteIcon = null;
        spriteCheck = null;
        spriteLv = null;
    }

    /// <summary>
    /// lv is zero-based: it indexes the detail row's values directly, while the star sprite adds
    /// one, so lv 0 shows value[0] and SkillStar_Lv1.
    /// </summary>
    public virtual void UpdateUI(int trait, int lv, bool canLearn, bool isLearn)
    {
        TableTraitTranslate data = TableTraitTranslate.GetData(trait);
        labelName.text = data.name;
        TableTraitDetail data2 = TableTraitDetail.GetData(trait);
        labelShortDesc.text = ColdText.Combine(data.valueDesc, data2.value[lv]);
        labelDesc.text = data.fullDesc;
        labelBtnLearn.text = MyTips.GetTip(5029);
        FSTool.SetTraitIcon(trait, spriteIcon);
        goBtnLearn.SetActive(canLearn);
        spriteCheck.gameObject.SetActive(isLearn);
        spriteLv.spriteName = "SkillStar_Lv" + (lv + 1);
        // Kept for OnClickLearn, which sends this id; before any UpdateUI call it is 0.
        mTrait = trait;
    }

    public virtual void OnClickLearn(GameObject go)
    {
        PopPanelLearnTrait.self.LearnTrait(mTrait);
    }
}
