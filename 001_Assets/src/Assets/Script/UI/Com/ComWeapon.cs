/*
 * Drives one weapon entry in the weapon shop list. BeginSet binds a WEAPONINFO, places the entry
 * in a draggable panel as a radio checkbox and registers it in a static table keyed by weapon id.
 * It then calls DataUpdate, which reads the player's level for that weapon and picks the cost and
 * discount for the next step. For rank-0 weapons the cost comes from a formula. For owned weapons
 * it comes from the upgrade table, and for unowned ones from the craft table. The static methods
 * walk the table to refresh visibility, equip markers or data on every entry. Selecting an entry
 * makes it current and hands it to PopPanelWeaponShop.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ComWeapon : MonoBehaviour
{
    public UILabel              labelLv;
    public UISprite             spriteEquip;
    public UISprite             spriteIcon;
    public UISprite             spriteLock;
    public UIDragPanelContents  uiDPC;
    public GameObject           go_sale;

    [HideInInspector]
    public Transform            cachedTransform;
    [HideInInspector]
    public WEAPONINFO           infoWpn;
	[HideInInspector]
	public WeaponRequireMaterial require;
    [HideInInspector]
    public int                  lv;
    [System.NonSerialized]
    public static System.Collections.Hashtable table = new System.Collections.Hashtable();
    [HideInInspector]
    public int[]                discount = new int[] { 100, 100 };

    /// <summary>
    /// Rank 0 or less needs level 0; otherwise (rank - 1) * 10, so rank 3 gives 20, checked as
    /// CanEquipWeapon(19) in DataUpdate.
    /// </summary>
    public int                  requireLv;
    
    private Color               orgColorIcon;
    private Color               orgColorLock;

    private UICheckbox cb;
    [System.NonSerialized]
    public static ComWeapon current;
    private bool isFirstDataUpdate = true;
    
    public void Awake()
    {
    	cachedTransform = transform;
        orgColorIcon = spriteIcon.color;
        orgColorLock = spriteLock.color;

        go_sale.SetActive(false);
    }

    public void OnDestroy()
    {
        spriteLock = null;
        spriteEquip = null;
        spriteIcon = null;
        go_sale = null;
    }
    
    public void BeginSet(WEAPONINFO info, UIDraggablePanel uiDP, Transform parent)
    {
        infoWpn = info;
        requireLv = infoWpn.rank <= 0 ? 0 : (infoWpn.rank - 1) * 10;
        
        uiDPC.draggablePanel = uiDP;
        cb = GetComponent(typeof(UICheckbox)) as UICheckbox;
        cb.radioButtonRoot = parent;
        cachedTransform.parent = parent;
        cachedTransform.localScale = Vector3.one;
        cachedTransform.localPosition = Vector3.zero;
        
        FSTool.SetIcon(spriteIcon, infoWpn.atlasName, infoWpn.spriteName);
        table.Add(info.id, this);

        DataUpdate();
    }

    public void SetColor(Color color)
    {
        // Multiplies the original tints, so gray dims the icon without losing its base color.
        spriteIcon.color = orgColorIcon * color;
        spriteLock.color = orgColorLock * color;
    }
    
    public void DataUpdate()
    {
        // A negative level means the weapon is not owned yet; rank-0 weapons clamp it to 0.
        lv = MemberProfile.GetWeaponLv(infoWpn.id);
        if (infoWpn.rank == 0)
        {
            discount = FSActivity.FetchDiscountForUpgradeWpn(infoWpn.id);
            if (lv < 0)
                lv = 0;
            labelLv.text = "+" + lv;

            if (lv >= GameConst.maxUniqueWeaponLv)
            {
                // At max level there is no next cost, and the null requirement also keeps the sale
                // badge off.
                require = null;
                spriteLock.gameObject.SetActive(false);
                return;
            }
            else
            {
                spriteLock.gameObject.SetActive(false);

                // Worked cost: lv 0 gives 90 * 1 * 1.1 = 99, rounded down to a multiple of 20 = 80
                // gold and 80 / 33 = 2 gems; lv 9 gives 1800 gold and 54 gems.
                int require_gold = (int)(90 * (lv + 1) * (1 + (lv + 1) / 10.0f));

                require.gold = require_gold - (require_gold % 20);
                require.gem = require.gold / 33;
            }
        }
        else
        {
            if (lv >= 0)
            {
                discount = FSActivity.FetchDiscountForUpgradeWpn(infoWpn.id);
				// Cost of raising the weapon to the next level, lv + 1.
				require = TableWeaponUpgrade.GetData(infoWpn.rank, lv + 1);

                spriteLock.gameObject.SetActive(false);
                labelLv.text = "+" + lv;
            }
            else
            {
                discount = FSActivity.FetchDiscountForCraftWpn(infoWpn.id);
                spriteLock.gameObject.SetActive(true);
                require = TableWeaponCraft.GetData(infoWpn.id);

                // Result 2 selects the "menu_072" lock sprite; any other result selects
                // "menu_073".
                switch (MemberProfile.CanPurchaseWeaponWithMat(require))
                {
                    case 2:
                        spriteLock.spriteName = "menu_072";
                        break;
                    default:
                        spriteLock.spriteName = "menu_073";
                        break;
                }

                labelLv.text = string.Empty;
            }

            // Ranked weapons the current character cannot equip are grayed.
            if (MyCharacterInfo.current.CanEquipWeapon(requireLv - 1))
                SetColor(Color.white);
            else
                SetColor(Color.gray);
        }

        go_sale.SetActive((discount[0] < 100 || discount[1] < 100) && require != null);

        isFirstDataUpdate = false;
    }
    
    public void OnActivate(bool isActive)
    {
        if (isActive)
            SetUpdate(false);
    }
    
    public void SetUpdate(bool isForce)
    {
        // Skips re-sending when this entry is already current, unless forced; checking the box
        // moves the radio selection to this entry.
        if (current != this || isForce)
        {
            current = this;

            if (cb.isChecked == false)
                cb.isChecked = true;
            PopPanelWeaponShop.self.UpdateWeapon(this);
        }
    }

    public void Visible(int uniqueWeapon, int profession, bool showOwn)
    {
        // Hides weapons of other professions and rank-0 weapons other than the given unique one;
        // showOwn further hides unowned weapons (lv < 0).
        if (infoWpn.profession == profession)
        {
            if (infoWpn.rank == 0 && infoWpn.id != uniqueWeapon)
                gameObject.SetActive(false);
            else if (showOwn)
            {
                if (lv >= 0)
                    gameObject.SetActive(true);
                else
                    gameObject.SetActive(false);
            }
            else
                gameObject.SetActive(true);
        }
        else
            gameObject.SetActive(false);
    }

    public void DismountEquip()
    {
        // Toggles the marker rather than clearing it.
        spriteEquip.enabled = !spriteEquip.enabled;
    }

    public bool EquipCheck()
    {
        int equip_index = MyCharacterInfo.current.GetWeaponEquipIndex(infoWpn.id);
        if (equip_index > -1)
        {
            spriteEquip.enabled = true;
            // Equip slot 0 uses "menu_070" and any other slot "menu_071"; returns whether the
            // marker is now shown.
            spriteEquip.spriteName = equip_index == 0 ? "menu_070" : "menu_071";
        }
        else
            spriteEquip.enabled = false;

        return spriteEquip.enabled;
    }
    
    public static void VisibleUpdate(int uniqueWeapon, int profession, bool showOwn)
    {
        foreach (DictionaryEntry comWeapon in table)
            (comWeapon.Value as ComWeapon).Visible(uniqueWeapon, profession, showOwn);
    }

    public static void EquipUpdate()
    {
        int equip_count = MyCharacterInfo.current.GetEquipWeaponCount();

        foreach (DictionaryEntry iterator in table)
        {
            ComWeapon comWeapon = iterator.Value as ComWeapon;

            // Counts down as equipped weapons are found; once all are marked, the remaining
            // entries are cleared without asking the character again.
            if (equip_count > 0)
            {
                if (comWeapon.EquipCheck())
                    equip_count--;
            }
            else
                comWeapon.spriteEquip.enabled = false;
        }
    }
    
    public static void DataUpdateAll()
    {
        foreach (DictionaryEntry comWeapon in table)
            (comWeapon.Value as ComWeapon).DataUpdate();
    }

    public void Main()
	{
				
	}
}
