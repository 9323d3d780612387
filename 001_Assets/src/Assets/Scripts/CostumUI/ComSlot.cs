/*
 * Switches a slot between the empty look (background and add marker) and the equipped look (icon
 * and count); UpdateVisible always sets the two groups opposite to each other.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

[Serializable]
public class ComSlot : MonoBehaviour
{
    public UILabel labelCount;

    public UISprite spriteIcon;

    public GameObject goBg;

    public GameObject goAdd;

    public virtual void UpdateVisible(bool isEquip)
    {
        goAdd.SetActive(!isEquip);
        goBg.SetActive(!isEquip);
        labelCount.enabled = isEquip;
        spriteIcon.enabled = isEquip;
    }

    public virtual void OnDestroy()
    {
        spriteIcon = null;
        goBg = null;
        goAdd = null;
    }
}
