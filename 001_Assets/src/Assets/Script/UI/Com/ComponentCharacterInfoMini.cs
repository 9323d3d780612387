/*
 * Drives one character entry in the hero shop list. Set fills in the level, state, radio checkbox
 * group and equip marker, and registers the entry in a static table keyed by character id. It
 * stores the icon names for LateUpdate to load and refreshes the sale badge. Activating the entry
 * makes it current and hands it to PopPanelHeroShop. The static ReCheckDiscount re-runs the
 * discount check on every registered entry.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Fantashooting/UI/Component/CharacterInfoMini")]
public class ComponentCharacterInfoMini : MonoBehaviour
{
    public UILabel                  labelLv;
    public UISprite                 spriteCharacter;
    public UISprite                 spriteLock;
    public UISprite                 spriteEquip;
    public UISprite                 sprite_fillexp;
    public GameObject               go_sale;
    public GameObject               go_exp;
    public UIDragPanelContents      dragPanel;

    public int                      characterID;
    public int                      characterState;

    public bool                     isChanged = false;

    private string                  atlasName;
    private string                  spriteName;
    [HideInInspector]
    public int                      discount = 100;
    
    public Transform                cachedTransform;

    [System.NonSerialized]
    public static Hashtable         table = new Hashtable();
    [System.NonSerialized]
    public static ComponentCharacterInfoMini current;
    private bool isFirst = true;

    public void Awake()
    {
        go_sale.SetActive(false);
    }
    
    public void OnEnable()
    {
        // While isFirst is true, each enable re-syncs the checkbox to whether this character is
        // the one in use.
        if (isFirst == false)
            isFirst = true;
        else
        {
            UICheckbox cb = gameObject.GetComponent(typeof(UICheckbox)) as UICheckbox;
            cb.isChecked = MemberProfile.useCharacter == characterID;
        }
    }

    public void OnDestroy()
    {
        spriteCharacter = null;
        spriteLock = null;
        spriteEquip = null;
        sprite_fillexp = null;
        go_sale = null;
    }
    
    public void Set(int id, int lv, float exp_percent, int state, string atlasName, string spriteName, Transform grid)
    {
        characterID = id;

        // The level is stored 0-based: lv 0 shows "Lv 1".
        labelLv.text = "Lv " + (lv + 1);

        SetState(state);

        UICheckbox cb = gameObject.GetComponent(typeof(UICheckbox)) as UICheckbox;
        cb.radioButtonRoot = grid;

        // The character in use starts checked, is selected in MyCharacterInfo and shows the equip
        // marker.
        if (MemberProfile.useCharacter == characterID)
        {
            cb.startsChecked = true;
            MyCharacterInfo.SetSelect(characterID);
            Equip();
        }
        else
            UnLoad();

        this.atlasName = atlasName;
        this.spriteName = spriteName;
        // The icon is loaded in LateUpdate rather than here; isChanged flags that one load is
        // pending.
        isChanged = true;

        cachedTransform = transform;
        sprite_fillexp.fillAmount = exp_percent;

        table.Add(characterID, this);

        CheckDiscount();
    }

    public void SetState(int state)
    {
        characterState = state;

        // State 0 draws a black silhouette without lock or level; 1 shows the lock; 2 shows the
        // level label and the experience bar.
        switch (characterState)
        {
            case 0:
                spriteLock.enabled = false;
                labelLv.enabled = false;
                SetColor(Color.black);
                go_exp.SetActive(false);
                break;
            case 1:
                spriteLock.enabled = true;
                labelLv.enabled = false;
                SetColor(Color.white);
                go_exp.SetActive(false);
                break;
            case 2:
                spriteLock.enabled = false;
                labelLv.enabled = true;
                SetColor(Color.white);
                go_exp.SetActive(true);
                break;
        }
    }

    public void CheckDiscount()
    {
        // Only state 1 entries look up a role discount; below 100 shows the sale badge.
        if (characterState == 1)
        {
            discount = FSActivity.FetchDiscountForRole(characterID);
            go_sale.SetActive((discount < 100));
        }
    }
    
    public void SetColor(Color color)
    {
        spriteCharacter.color = color;
    }

    public void OnActivate(bool isActive)
    {
        // Notifies the shop only when the selection actually moves to this entry.
        if (isActive && current != this)
        {
            current = this;
            PopPanelHeroShop.self.UpdateHero(this);
        }
    }
    
    public void Equip()
    {
        spriteEquip.enabled = true;
    }
    
    public void UnLoad()
    {
        spriteEquip.enabled = false;
    }
    
    public void LateUpdate()
    {
        if (isChanged)
        {
            // Cleared first so the icon loads once per change, then resized with MakePixelPerfect.
            isChanged = false;
            FSTool.SetIcon(spriteCharacter, atlasName, spriteName);
            spriteCharacter.MakePixelPerfect();
        }
    }

    public static void ReCheckDiscount()
    {
        foreach (DictionaryEntry comCharacter in table)
            (comCharacter.Value as ComponentCharacterInfoMini).CheckDiscount();
    }
    
    public void Main()
	{
				
	}
}
