/*
 * Sets up the loading screen with localized texts, a random hint, a title chosen by locale path
 * and a fallback background. When UpdateUI is called, it swaps the spinner for a continue prompt.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

[Serializable]
public class ContentLoading : MonoBehaviour
{
    public UISprite spriteTitle;

    public UILabel labelLoading;

    public UILabel labelHint;

    public UILabel labelContinue;

    public GameObject goCircle;

    public UITexture textureBG;

    public virtual void Start()
    {
        labelLoading.text = MyTips.GetTip(8001);
        labelContinue.text = MyTips.GetTip(7013);
        labelContinue.enabled = false;
        // The integer Range excludes its upper bound, so the hint tip id is 8002 through 8028.
        labelHint.text = MyTips.GetTip(UnityEngine.Random.Range(8002, 8029));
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
                    // Kr/ and any unmatched path both fall back to title_en.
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
        // A background already assigned in the scene is kept; otherwise the material is cleared
        // before the Loading texture is set.
        if (textureBG.mainTexture == null)
        {
            textureBG.material = null;
            textureBG.mainTexture = (Texture)GameAssetLoad.LoadTexture("Loading");
        }

        spriteTitle = null;
        textureBG = null;
    }

    public virtual void UpdateUI()
    {
        // Disabling the component at the end makes this one-shot: later calls return here.
        if (!this.enabled)
        {
            return;
        }
        labelLoading.enabled = false;
        goCircle.SetActive(false);
        labelContinue.enabled = true;
        this.enabled = false;
    }
}
