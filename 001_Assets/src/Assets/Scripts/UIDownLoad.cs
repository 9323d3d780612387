/*
 * Drives the download screen. Awake sets a title by locale path and the starting text. SetProgress
 * and SetDownLoad update the label and bar for their callers. While isDownLoad is set, Update
 * copies the current asset bundle request's progress to the bar every frame.
 */
using System;
using System.Security.Cryptography;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UIDownLoad : MonoBehaviour
{
    public UILabel labelProgress;

    public UILabel labelDownLoad;

    public UISprite spriteProgress;

    public UISprite spriteTitle;

    [HideInInspector]
    public int totalDL;

    public int allpercent;

    public int percent;

    public bool isDownLoad;

    public virtual void Awake()
    {
        string text = Global.LocalPath;
        if (text == "zh_TW/")
        {
            spriteTitle.spriteName = "title_tw";
        }
        else
        {
            if (text == "zh_CN/")
            {
                spriteTitle.spriteName = "title_cn";
            }
            else
            {
                if (text == "Ja/")
                {
                    spriteTitle.spriteName = "title_jp";
                }
                else
                {
                    if (text == "Kr/")
                    {
                        spriteTitle.spriteName = "title_en";
                    }
                    else
                    {
                        spriteTitle.spriteName = "title_en";
                    }
                }
            }
        }
        // The title is set only here, so the reference is dropped right after.
        spriteTitle = null;
        labelDownLoad.text = MyTips.GetTip(10005);
        labelDownLoad.enabled = true;
    }

    public virtual void ShowProgress(bool show)
    {
        labelProgress.enabled = show;
        // The bar is hidden through its parent, which hides the whole bar container.
        spriteProgress.transform.parent.gameObject.SetActive(show);
    }

    /// <summary>
    /// percent is a 0 to 1 fraction that shadows the field of the same name, so the field stays
    /// unchanged; 0.5 gives a 50% label.
    /// </summary>
    public virtual void SetProgress(string text, float percent)
    {
        labelDownLoad.text = text;
        spriteProgress.fillAmount = percent;
        labelProgress.text = UnityBuiltins.parseInt(spriteProgress.fillAmount * 100) + "%";
    }

    public virtual void SetDownLoad(string fileName, int nowDL)
    {
        // totalDL must be set beforehand; for example, nowDL 3 with totalDL 10 shows (3 / 10).
        labelDownLoad.text = string.Format("{0} ({1} / {2})", MyTips.GetTip(10007), nowDL, totalDL);
        // A nowDL of 1 or less adds nothing; from 2 upward, each call adds 100 to the field.
        if (nowDL > 1)
        {
            percent += 100;
        }
    }

    public virtual void Update()
    {
        if (isDownLoad)
        {
            // MyAssetBundle.wwwCurrent must exist whenever isDownLoad is true.
            spriteProgress.fillAmount = MyAssetBundle.wwwCurrent.progress;
            labelProgress.text = UnityBuiltins.parseInt(spriteProgress.fillAmount * 100) + "%";
        }
    }

    public virtual void OnDestroy()
    {
        spriteProgress = null;
        labelProgress = null;
        labelDownLoad = null;
        spriteTitle = null;
    }
}
