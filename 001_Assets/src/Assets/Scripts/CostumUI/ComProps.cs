/*
 * Shop cell for one commodity, shown as a radio checkbox in a grid. `Set` fills it from table
 * data, registers it in a static table keyed by commodity id, and shows a sale marker.
 * `ReCheckAllDiscount` refreshes every registered cell. `OnActivate` makes a cell the shared
 * `current` selection and pushes it to the shop panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ComProps : MonoBehaviour
{
    /// <summary>
    /// Cells of item type 0 and type 1 respectively, keyed by commodity id; other types are never
    /// registered.
    /// </summary>
    [NonSerialized]
    public static Hashtable tableManual = new Hashtable();

    [NonSerialized]
    public static Hashtable tableAuto = new Hashtable();

    public UISprite spriteEquip;

    public UISprite spriteIcon;

    public GameObject goSale;

    public UIDragPanelContents dpc;

    [HideInInspector]
    public TableCommodity tc;

    [HideInInspector]
    public TableItem ti;

    [HideInInspector]
    public TableCommodityDescription desc;

    [HideInInspector]
    public int[] discount;

    [NonSerialized]
    public static ComProps current;

    public virtual void OnDestroy()
    {
        spriteEquip = null;
        spriteIcon = null;
        goSale = null;
    }

    public virtual void Set(TableCommodity tc, TableItem ti, Transform grid)
    {
        this.tc = tc;
        this.ti = ti;
        desc = TableCommodityDescription.GetData(tc.id);
        UICheckbox uICheckbox = (UICheckbox)this.gameObject.GetComponent(typeof(UICheckbox));
        uICheckbox.radioButtonRoot = grid;
        // The equip marker shows only when the player's item entry for this id is a `TransferItem`
        // flagged as equipped.
        TransferItem transferItem = MemberProfile.item[tc.id] as TransferItem;
        if (transferItem != null && transferItem.isEquip)
        {
            spriteEquip.enabled = true;
        }
        else
        {
            spriteEquip.enabled = false;
        }
        this.transform.parent = grid;
        this.transform.localScale = Vector3.one;
        this.transform.localPosition = Vector3.zero;
        FSTool.SetIcon(spriteIcon, tc.atlasName, tc.spriteName);
        int type = ti.type;
        if (type == 0)
        {
            // `Hashtable.Add` throws on a duplicate key, so `ClearTable` must run before cells
            // with the same ids are set again.
            tableManual.Add(tc.id, this);
        }
        else if (type == 1)
        {
            tableAuto.Add(tc.id, this);
        }
        CheckDiscount();
    }

    public virtual void CheckDiscount()
    {
        discount = FSActivity.FetchDiscountForProps(tc.id);
        // Sale shows when either of the first two discount values is below 100; for example {100,
        // 80} shows it, {100, 100} hides it.
        bool active = (discount[0] < 100) ? true : (discount[1] < 100);
        goSale.SetActive(active);
    }

    public virtual void OnActivate(bool isActive)
    {
        // Acts only when the checkbox turns on for a cell that is not already current, so
        // reselecting does not refresh the panel.
        if (isActive && current != this)
        {
            current = this;
            PopPanelPropShop.self.UpdateProps(this);
        }
    }

    public static void ReCheckAllDiscount()
    {
        IEnumerator manualIter = UnityRuntimeServices.GetEnumerator(tableManual);
        while (manualIter.MoveNext())
        {
            DictionaryEntry entry = (DictionaryEntry)manualIter.Current;
            (entry.Value as ComProps).CheckDiscount();
            UnityRuntimeServices.Update(manualIter, entry);
        }
        IEnumerator autoIter = UnityRuntimeServices.GetEnumerator(tableAuto);
        while (autoIter.MoveNext())
        {
            DictionaryEntry entry = (DictionaryEntry)autoIter.Current;
            (entry.Value as ComProps).CheckDiscount();
            UnityRuntimeServices.Update(autoIter, entry);
        }
    }

    /// <summary>
    /// Empties both registries; needed before rebuilding cells because `Set` adds by id.
    /// </summary>
    public static void ClearTable()
    {
        tableManual.Clear();
        tableAuto.Clear();
    }
}
