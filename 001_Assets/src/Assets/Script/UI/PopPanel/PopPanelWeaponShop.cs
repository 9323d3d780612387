/*
 * Refreshes the shop each time it is enabled: on first use it builds one ComWeapon tile per
 * WEAPONINFO entry, then updates every tile for the current hero and preselects the slot's
 * equipped weapon or the hero's own. UpdateWeapon stores the chosen tile and the discounted prices
 * that OnUseMat and OnDirect charge, so it must run before either of them. Each purchase reloads
 * the chosen tile and redraws it; disabling the panel sends crafts and upgrades and saves weapons,
 * hero info and materials.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The weapon shop of a preparation slot: the weapons of the hero's class as ComWeapon tiles; the one chosen
// shows its two ways to be made or upgraded (materials and gold, or gems straight away) and can be equipped in
// the slot. What is bought is sent to the server when the shop closes; closing goes back to the preparation.
[Serializable]
public class PopPanelWeaponShop : BasePopPanel
{
	public UILabel labelName;
	public UILabel labelDesc;
	public UILabel labelLv;
	public UILabel labelBtnMat;
	public UILabel labelBtnMat_Price;
	public UILabel labelBtnDirect;
	public UILabel labelBtnDirect_Price;
	public UILabel labelBtnEquip;
	public UILabel[] label_sale_org_price = new UILabel[2];
	public UILabel[] label_sale_price = new UILabel[2];
	public GameObject goBtnMat;
	public GameObject goBtnDirect;
	public GameObject goBtnEquip;
	public UISprite[] spriteStuff = new UISprite[2];
	public UILabel[] labelStuff = new UILabel[2];
	public UIDraggablePanel draggablePanel;
	public UIGrid uiGrid;

	[NonSerialized]
	public static PopPanelWeaponShop self;
	/// <summary>
	/// The preparation slot the shop serves; set it before Active, since OnEnable reads it for the
	/// title tip (5015 + slot) and the preselection, and OnEquip fills that slot.
	/// </summary>
	[NonSerialized]
	public static int slot;

	/// <summary>
	/// The tile last passed to UpdateWeapon; pricing, buying and equipping all act on it.
	/// </summary>
	private ComWeapon current;
	/// <summary>
	/// Prices after discount, index 0 the gold for materials and 1 the gems; set by SetPrice and
	/// charged by OnUseMat and OnDirect.
	/// </summary>
	private int[] real_price = new int[2];

	public override void Awake()
	{
		base.Awake();
		self = this;
		labelBtnEquip.text = MyTips.GetTip(5003);
	}

	public override void OnEnable()
	{
		base.OnEnable();
		labelSub.text = MyTips.GetTip(5015 + slot);
		// Tiles are built only while ComWeapon.table is empty, so later openings reuse them.
		if (ComWeapon.table.Count == 0)
		{
			for (int i = 0; i < WEAPONINFO.list.Count; i++)
			{
				GameObject go = GameAssetLoad.LoadUI("ComWeapon", false);
				go.name = "ComWeapon#" + WEAPONINFO.list[i].id;
				((ComWeapon)go.GetComponent(typeof(ComWeapon))).BeginSet(WEAPONINFO.list[i], draggablePanel, uiGrid.transform);
			}
		}
		int uniqueWeapon = TableCharacter.GetData(MemberProfile.useCharacter).idWeapon;
		// Hero ids whose value divided by 10000 is 604 give 0 and all others 1, e.g. 6040012 /
		// 10000 = 604.
		int profession = MemberProfile.useCharacter / 10000 == 604 ? 0 : 1;
		foreach (System.Collections.DictionaryEntry entry in ComWeapon.table)
		{
			ComWeapon com = (ComWeapon)entry.Value;
			com.DataUpdate();
			com.Visible(uniqueWeapon, profession, false);
			com.EquipCheck();
		}
		// Tiles may have been hidden or shown, so the grid lays them out again.
		uiGrid.repositionNow = true;
		int[] equip = MyCharacterInfo.current.equipWeapon;
		// A slot holding 0 or less preselects the hero's unique weapon.
		AssignSelect(equip[slot] > 0 ? equip[slot] : uniqueWeapon);
	}

	public override void OnDisable()
	{
		base.OnDisable();
		// Runs whenever the panel is disabled, not only on close, and the local saves follow the
		// sends.
		ManagerReceive.SendWeaponCraft();
		ManagerReceive.SendWeaponUpgrade();
		GameSaveLoad.SaveOwnWeapon();
		GameSaveLoad.SaveCharacterInfo();
		GameSaveLoad.SaveMaterial();
	}

	public override void OnClose(GameObject go)
	{
		base.OnClose(go);
		PopPanelPrepare.Active();
	}

	public virtual void AssignSelect(int idWeapon)
	{
		// An id with no tile gives null from the Hashtable and selects nothing.
		ComWeapon com = ComWeapon.table[idWeapon] as ComWeapon;
		if (com != null)
			com.SetUpdate(true);
	}

	// The chosen weapon: its name and level, and the price of each way to make or upgrade it.
	public virtual void UpdateWeapon(ComWeapon com)
	{
		current = com;
		TableWeaponTranslate text = TableWeaponTranslate.GetData(com.infoWpn.id);
		labelName.text = text == null ? string.Empty : text.name;
		labelDesc.text = text == null ? string.Empty : text.desc;
		// A level of 0 or more means the weapon is owned and the buttons offer an upgrade; below 0
		// they offer to make it.
		labelLv.text = com.lv >= 0 ? "+" + com.lv : string.Empty;
		labelBtnMat.text = MyTips.GetTip(com.lv >= 0 ? 5031 : 5030);
		labelBtnDirect.text = MyTips.GetTip(com.lv >= 0 ? 5033 : 5032);
		// Equip needs ownership and a hero that passes CanEquipWeapon for requireLv - 1.
		goBtnEquip.SetActive(com.lv >= 0 && MyCharacterInfo.current.CanEquipWeapon(com.requireLv - 1));
		bool canBuy = com.require != null;
		goBtnMat.SetActive(canBuy);
		goBtnDirect.SetActive(canBuy);
		// With no requirement both buy buttons hide and the price and material labels keep their
		// old text.
		if (!canBuy)
			return;
		SetPrice(0, com.require.gold, labelBtnMat_Price);
		SetPrice(1, com.require.gem, labelBtnDirect_Price);
		for (int i = 0; i < spriteStuff.Length; i++)
		{
			// A material counts only when both its id and quantity are above 0; its label reads
			// owned over needed, such as 3/5.
			bool need = com.require.idStuff[i] > 0 && com.require.quantity[i] > 0;
			spriteStuff[i].enabled = need;
			labelStuff[i].text = need ? MemberProfile.GetMaterialQuantity(com.require.idStuff[i]) + "/" + com.require.quantity[i] : string.Empty;
		}
	}

	private void SetPrice(int index, int price, UILabel label)
	{
		real_price[index] = price;
		// The discount is a percentage; below 100 the sale labels show both prices, e.g. 999 at 80
		// gives 999 * 80 / 100 = 799 with integer division.
		if (current.discount[index] < 100)
		{
			real_price[index] = price * current.discount[index] / 100;
			label.text = string.Empty;
			FSTool.SetTextAndPlayTween(label_sale_org_price[index], "" + price);
			FSTool.SetTextAndPlayTween(label_sale_price[index], "" + real_price[index]);
		}
		else
		{
			label.text = "" + price;
			label_sale_org_price[index].text = string.Empty;
			label_sale_price[index].text = string.Empty;
		}
	}

	// Made or upgraded with materials and gold.
	public virtual void OnUseMat(GameObject go)
	{
		WeaponRequireMaterial require = new WeaponRequireMaterial();
		require.Assign(current.require);
		// The discounted gold goes on the new object's gold field, so current.require keeps its
		// listed price.
		require.gold = real_price[0];
		// A result of 2 buys at once, 1 shows a notice, and anything else offers to buy gold.
		switch (MemberProfile.CanPurchaseWeaponWithMat(require))
		{
		case 2:
			MemberProfile.PurchaseWeaponWithMat(current.infoWpn.id, require);
			Purchased();
			break;
		case 1:
			PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(5036), MyTips.GetTip(10001));
			break;
		default:
			PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7041), MyTips.GetTip(7038), new string[] { MyTips.GetTip(10001), MyTips.GetTip(3025) }, PopPanelIap.OnClickAlertIapGold);
			break;
		}
	}

	// Made or upgraded straight away with gems.
	public virtual void OnDirect(GameObject go)
	{
		// Any failure here offers to buy gems.
		if (MemberProfile.PurchaseWeaponWithGem(current.infoWpn.id, real_price[1]))
			Purchased();
		else
			PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7042), MyTips.GetTip(7039), new string[] { MyTips.GetTip(10001), MyTips.GetTip(3025) }, PopPanelIap.OnClickAlertIapGem);
	}

	private void Purchased()
	{
		SoundPlay.PlayOnce(0, "purchase");
		UIResourcesInfo.self.RefreshGold();
		UIResourcesInfo.self.RefreshGem();
		// The tile reloads its data first so UpdateWeapon shows its new state.
		current.DataUpdate();
		UpdateWeapon(current);
	}

	// Puts the chosen weapon in the shop's slot.
	public virtual void OnEquip(GameObject go)
	{
		MyCharacterInfo.current.EquipWeapon(slot, current.infoWpn.id);
		// Every tile reruns EquipCheck after the change, and the server hears of it only when
		// online.
		foreach (System.Collections.DictionaryEntry entry in ComWeapon.table)
			((ComWeapon)entry.Value).EquipCheck();
		if (MyGameSetting.isOnline)
			ManagerReceive.SendWeaponEquip();
	}

	public static void Active()
	{
		if (self == null)
			GameAssetLoad.LoadUI("PopPanelWeaponShop", false);
		self.gameObject.SetActive(true);
	}
}
