// The prefabs of the lobby's own screens: the common dialogs and options, the stage info panel's parts,
// the preparation panel and the shops it opens (weapons, props, traits, shields, heroes, skills), the IAP shop and
// VIP, each with the parts its code finds and its buttons wired as the editor left them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Prefabs
{
	static partial void FillShops()
	{
		// the common dialogs and the options (the player's profile is the social screens' PopPanelProfile)
		Parts("PopPanelAlertMessage", ":PopPanelAlertMessage", "goBtnYes>OnClick1", "goBtnYes/labelBtnYes:UILabel", "goBtnNo>OnClick2", "goBtnNo/labelBtnNo:UILabel",
			"goBtnClose>OnClick1", "goBtnClose/labelBtnClose:UILabel", "goBtnPurchase>OnClick1", "goBtnPurchase/labelBtnPurchaseSub:UILabel",
			"goBtnPurchase/labelBtnPurchasePrice:UILabel", "goBtnPurchase/spriteBtnPurchaseType:UISprite", "goBtnPurchase/go_discount_price/label_btn_price:UILabel",
			"goBtnPurchase/go_discount_price/label_btn_sale_price:UILabel");
		Parts("PopPanelOption", "btnClose>OnClose", "goQuality/btnQuality>OnQuality", "goQuality/labelQualitySubject:UILabel", "goQuality/labelQuality:UILabel",
			"goQuality/btnQuality/spriteQuality:UISprite", "btnStory>OnStory", "btnStory/spriteStory:UISprite", "buttonIntegrate:UIButtonFunctionalIntegrate,BoxCollider",
			"buttonIntegrate/labelButtonReset:UILabel");
		// Appended after the setup that Parts built, so it runs once the buttons are wired. Both
		// paths must be among the UISprite parts listed above, or Find returns null and the
		// assignment throws.
		Engine.prefabSetup["PopPanelOption"] += go =>
		{
			foreach (string check in new[] { "goQuality/btnQuality/spriteQuality", "btnStory/spriteStory" }) go.transform.Find(check).GetComponent<UISprite>().spriteName = "check";
		};
		// Rows expands the three '#{0}' lines for indices 0 to 3. The panel gets labelTitles#0 to
		// labelTitles#3, and likewise for the olds and news: twelve labels besides the root and
		// the close button.
		Parts("PopPanelMasterLvUp", Rows(":PopPanelMasterLvUp", "btnClose>OnClose", "btnClose/labelBtnClose:UILabel", "labelTitles#{0}:UILabel", "labelOlds#{0}:UILabel", "labelNews#{0}:UILabel", 4));

		// a stage node's event badge and the stage panel: its info and ranking tabs, elite toggle and buttons
		Parts("ComStageEvent", "badge:UISprite,TweenScale");
		// buttonStart appears twice, once with its button helper and once as a button. Parts turns
		// the button into its own 'buttonStart:BoxCollider,UIButtonMessage' line, so the spec
		// lists that path in two lines.
		Parts("PopPanelStage", "btnClose>OnClose", "buttonStart:UIButtonFunctionalIntegrate", "buttonStart>OnClickStart", "buttonStart/labelBtnStart:UILabel",
			"buttonStart/labelBtnStg:UILabel", "btnPrepare>OnClickPrepare", "btnPrepare/labelBtnPrepare:UILabel", "colliderBtnMaster>OnClickMaster",
			"colliderBtnMaster/spriteBtnMasterOn:UISprite,TweenScale", "colliderBtnMaster/spriteBtnMasterOff:UISprite",
			"colliderBtnMaster/spriteMasterLock:UISprite,TweenPosition", "cbWT:UICheckbox,BoxCollider",
			"cbFT:UICheckbox,BoxCollider", "cbStageInfo:UICheckbox,BoxCollider", "goStageInfo");
		// Each pass calls Parts again, so the stage panel's setup gains one more wrapping layer
		// per label. These layers carry no buttons and only repeat the widgetRoot fallback.
		foreach (string info in new[] { "labelSubStage", "labelTitleSuggestLv", "labelSuggestLv", "labelTitleSuggestWpn", "labelSuggestWpn", "labelSubMat" })
			Parts("PopPanelStage", "goStageInfo/" + info + ":UILabel");
		// With a count of 7, the first line yields goStageInfo/goMat#0 to #6. The other two put
		// the same index in both places, e.g. goStageInfo/goMat#3/labelMat#3:UILabel.
		Parts("PopPanelStage", Rows("goStageInfo/goMat#{0}", "goStageInfo/goMat#{0}/labelMat#{0}:UILabel", "goStageInfo/goMat#{0}/spriteMat#{0}:UISprite", 7));
		Engine.prefabSetup["PopPanelStage"] += go =>
		{
			// The three checkboxes form one radio group rooted at the panel. Only cbStageInfo is
			// checked at start, and no event receiver is set.
			foreach (string cb in new[] { "cbWT", "cbFT", "cbStageInfo" }) Radio(go.transform.Find(cb), go.transform, cb == "cbStageInfo", null);
			// Each pair is a child of colliderBtnMaster and the sprite name it gets.
			foreach (string[] sprite in new[] { new[] { "spriteBtnMasterOn", "EliteOn" }, new[] { "spriteBtnMasterOff", "EliteOff" }, new[] { "spriteMasterLock", "locked" } })
				go.transform.Find("colliderBtnMaster/" + sprite[0]).GetComponent<UISprite>().spriteName = sprite[1];
		};
		Parts("PopPanelStrengthShop", ":PopPanelStrengthShop", "btnClose>OnClose", "bmPurchase:UIButtonFunctionalIntegrate", "bmPurchase>OnClickPurchase",
			"bmPurchase/labelBtnPrice:UILabel");

		// the preparation panel and what it opens
		List<string> prepare = new List<string> { ":PopPanelPrepare", "btnClose>OnClose", "btnHero>OnClickHero", "btnHero/labelBtnChangeHero:UILabel",
			"btnWeaponA>OnClickWeaponA", "btnWeaponB>OnClickWeaponB", "btnSkill>OnClickSkill", "btnManualItem>OnClickManualItem", "btnAutoItem>OnClickAutoItem",
			"btnShield>OnClickShield", "btnShield/spriteShield:UISprite", "btnShield/go_shield_add:UISprite", "btnStart>OnClickStart", "btnBack>OnClickBack",
			"bfiResetTrait:UIButtonFunctionalIntegrate", "bfiResetTrait>OnClickReset", "bfiResetTrait/labelBtnReset:UILabel", "btnManualItem/goManualItemAdd:UISprite",
			"btnManualItem/spriteManualItemIcon:UISprite", "btnManualItem/labelManualItemCount:UILabel" };
		// "AB"[i] is a char. So i = 0 gives btnWeaponA/labelWeaponLv#0 and
		// btnWeaponA/spriteWeaponIcon#0, and i = 1 gives the btnWeaponB ones with #1.
		for (int i = 0; i < 2; i++)
			prepare.AddRange(new[] { "btnWeapon" + "AB"[i] + "/labelWeaponLv#" + i + ":UILabel", "btnWeapon" + "AB"[i] + "/spriteWeaponIcon#" + i + ":UISprite" });
		// Nine trait slots, comTraitSlot#0 to #8, each with its lock, add and new marks. The setup
		// below finds these children by the same names under every ComTraitSlot, so renaming them
		// here breaks it.
		prepare.AddRange(Rows("comTraitSlot#{0}:ComTraitSlot,BoxCollider", "comTraitSlot#{0}/goLock:UISprite", "!comTraitSlot#{0}/goAdd:UISprite", "!comTraitSlot#{0}/goNew:UISprite", 9));
		prepare.AddRange(Rows("btnAutoItem/comSlotAutoItem#{0}:ComSlot", "btnAutoItem/comSlotAutoItem#{0}/goAdd:UISprite", 4));
		// Five sale sprites, sprite_sale#0 to #4. The loop in the setup below counts to the same
		// 5, so both counts must change together.
		prepare.AddRange(Rows("sprite_sale#{0}:UISprite", 5));
		Parts("PopPanelPrepare", prepare.ToArray());
		Engine.prefabSetup["PopPanelPrepare"] += go =>
		{
			// Passing true to GetComponentsInChildren also includes inactive objects, so every
			// slot gets its sprites whatever its state.
			foreach (ComTraitSlot slot in go.GetComponentsInChildren<ComTraitSlot>(true))
			{
				slot.transform.Find("goLock").GetComponent<UISprite>().spriteName = "locked";
				slot.transform.Find("goAdd").GetComponent<UISprite>().spriteName = "addskill";
				slot.transform.Find("goNew").GetComponent<UISprite>().spriteName = "new";
			}
			// Covers the four automatic item slots, each with the goAdd child listed above.
			foreach (ComSlot slot in go.GetComponentsInChildren<ComSlot>(true)) slot.transform.Find("goAdd").GetComponent<UISprite>().spriteName = "add";
			go.transform.Find("btnShield/go_shield_add").GetComponent<UISprite>().spriteName = "add";
			go.transform.Find("btnManualItem/goManualItemAdd").GetComponent<UISprite>().spriteName = "add";
			for (int i = 0; i < 5; i++) go.transform.Find("sprite_sale#" + i).GetComponent<UISprite>().spriteName = "sale";
		};
		// Only the spriteStuff and labelStuff lines hold '{0}', so they become #0 and #1. The
		// rest, buttons included, are added once.
		Parts("PopPanelWeaponShop", Rows(":PopPanelWeaponShop", "btnClose>OnClose", "goBtnMat>OnUseMat", "goBtnMat/labelBtnMat:UILabel", "goBtnMat/labelBtnMat_Price:UILabel",
			"goBtnMat/spriteStuff#{0}:UISprite", "goBtnMat/labelStuff#{0}:UILabel", "goBtnDirect>OnDirect", "goBtnDirect/labelBtnDirect:UILabel",
			"goBtnDirect/labelBtnDirect_Price:UILabel", "goBtnEquip>OnEquip", "goBtnEquip/labelBtnEquip:UILabel", 2));
		// The sale labels carry fixed indices: #0 under the material button and #1 under the
		// direct one.
		Parts("PopPanelWeaponShop", "goBtnMat/label_sale_org_price#0:UILabel", "goBtnMat/label_sale_price#0:UILabel",
			"goBtnDirect/label_sale_org_price#1:UILabel", "goBtnDirect/label_sale_price#1:UILabel");
		// A weapon tile is a lone toggle: Radio gives it no group and makes the tile its own
		// receiver.
		Parts("ComWeapon", ":ComWeapon,UICheckbox,BoxCollider");
		Engine.prefabSetup["ComWeapon"] += go => Radio(go.transform, null, false, go);
		// The purchase buttons are named #0 and #1 but send OnPurchase1 and OnPurchase2. The '{0}'
		// lines then add each button's count, price and sale parts for both indices.
		Parts("PopPanelPropShop", Rows(":PopPanelPropShop", "btnBack>OnClickBack", "goBtnPurchase#0>OnPurchase1", "goBtnPurchase#1>OnPurchase2",
			"bfiEquip:UIButtonFunctionalIntegrate", "bfiEquip>OnEquip", "bfiEquip/labelBtnEquip:UILabel", "bfiEquip/spriteEquip:UISprite",
			"goBtnPurchase#{0}/labelBtnPurchaseCount#{0}:UILabel", "goBtnPurchase#{0}/labelBtnPurchaseGold#{0}:UILabel", "goBtnPurchase#{0}/spriteBtnPurchaseGold#{0}:UISprite",
			"goBtnPurchase#{0}/go_sale_price#{0}", "goBtnPurchase#{0}/go_sale_price#{0}/label_sale_price#{0}:UILabel",
			"goBtnPurchase#{0}/go_sale_price#{0}/label_sale_org_price#{0}:UILabel", 2));
		Parts("ComProps", ":ComProps,UICheckbox,BoxCollider", "goSale:UISprite");
		Engine.prefabSetup["ComProps"] += go => { Radio(go.transform, null, false, go); go.transform.Find("goSale").GetComponent<UISprite>().spriteName = "sale"; };
		Parts("PopPanelPurchaseTraitSlot", ":PopPanelPurchaseTraitSlot", "btnClose>OnClose");
		// Lines joins each piece to btnPurchase1 or btnPurchase2 with the index 0 or 1. For
		// example, i = 0 gives 'btnPurchase1>OnClickPurchase1' and
		// 'btnPurchase1/labelBtnPurchaseSub#0:UILabel'. A piece without '{0}' is only prefixed.
		for (int i = 0; i < 2; i++)
			Parts("PopPanelPurchaseTraitSlot", Lines("btnPurchase" + (i + 1), i, ">OnClickPurchase" + (i + 1), "/labelBtnPurchaseSub#{0}:UILabel",
				"/labelBtnPurchasePrice#{0}:UILabel", "/spriteBtnPrice#{0}:UISprite", "/go_sale#{0}:UISprite", "/go_sale_price#{0}", "/go_sale_price#{0}/label_sale_price#{0}:UILabel",
				"/go_sale_price#{0}/label_sale_org_price#{0}:UILabel"));
		// The name test picks go_sale#0 and go_sale#1 but not go_sale_price#0, whose name
		// continues with '_price' instead of '#'.
		Engine.prefabSetup["PopPanelPurchaseTraitSlot"] += go => { foreach (UISprite sale in go.GetComponentsInChildren<UISprite>(true).Where(w => w.name.StartsWith("go_sale#"))) sale.spriteName = "sale"; };
		Parts("PopPanelLearnTrait", ":PopPanelLearnTrait", "btnClose>OnClose");
		Parts("ComTrait", ":ComTrait", "goBtnLearn>OnClickLearn", "goBtnLearn/labelBtnLearn:UILabel");
		Parts("PopPanelUniqueTrait", ":PopPanelUniqueTrait", "btnClose>OnClose");
		Parts("PopPanelShieldShop", ":PopPanelShieldShop", "btnClose>OnClose", "goBtnPurchase>OnClickPurchase", "goBtnPurchase/label_btn:UILabel", "goBtnPurchase/labelBtnPrice:UILabel",
			"goBtnPurchase/go_discount_price/label_discount_price_org:UILabel", "goBtnPurchase/go_discount_price/label_discount_price:UILabel", "go_discount:UISprite");
		Parts("PopPanelShieldShop2", ":PopPanelShieldShop2", "btnPurchase>OnClickPurchase", "btnPurchase/label_btn:UILabel", "btnPurchase/labelBtnPrice:UILabel",
			"btnPurchase/go_discount_price/label_discount_price_org:UILabel", "btnPurchase/go_discount_price/label_discount_price:UILabel", "go_discount:UISprite",
			"btnNo>OnClose", "btnNo/label_btn_no:UILabel");
		// Both shield panels list go_discount as a UISprite at their root, so one setup fits each.
		foreach (string shop in new[] { "PopPanelShieldShop", "PopPanelShieldShop2" })
			Engine.prefabSetup[shop] += go => go.transform.Find("go_discount").GetComponent<UISprite>().spriteName = "sale";

		// the hero shop: the heroes' tiles, their details and what opens from them
		Parts("PopPanelHeroShop", ":PopPanelHeroShop", "btnBack>OnClickBack", "goBtnPurchaseSelect:BoxCollider,UIButtonMessage", "goBtnPurchaseSelect/goBtnPurchase",
			"goBtnPurchaseSelect/goBtnPurchase/labelBtnPurchase:UILabel", "goBtnPurchaseSelect/goBtnPurchase/spritePurchaseType:UISprite",
			"goBtnPurchaseSelect/goBtnPurchase/label_btn_gold:UILabel", "goBtnPurchaseSelect/goBtnPurchase/go_btn_sale/label_btn_sale_org_gold:UILabel",
			"goBtnPurchaseSelect/goBtnPurchase/go_btn_sale/label_btn_sale_gold:UILabel", "goBtnPurchaseSelect/goBtnSelect/labelBtnSelect:UILabel",
			"goBtnPurchaseSelect/goBtnEarlyPurchase/labelBtnEarlyPurchase:UILabel", "goUnLockCondition/labelUnLockCondition:UILabel",
			"switchGO#0/labelDesc:UILabel", "!switchGO#1", "switchGO#1/btnSkill>OnSkillOpen", "switchGO#1/btnSkill/spriteSkill:UISprite", "switchGO#1/btnSkill/labelSkillLv:UILabel",
			"switchGO#1/btnWeapon>OnWeaponOpen", "switchGO#1/btnWeapon/spriteWeapon:UISprite", "switchGO#1/btnWeapon/labelWeaponLv:UILabel",
			"switchGO#1/btnTrait1>OnTraitOpen1", "switchGO#1/btnTrait1/spriteTrait#0:UISprite", "switchGO#1/btnTrait2>OnTraitOpen2", "switchGO#1/btnTrait2/spriteTrait#1:UISprite",
			"btnShield>OnClickShield", "btnShield/spriteShieldLock:UISprite", "btnMore>OnMore", "btnMore/labelMoreInfo:UILabel", "btnMore/labelSwitch:UILabel");
		// goBtnPurchaseSelect gets a collider and a UIButtonMessage, but not through '>', so Parts
		// wires nothing there. This setup stores its message on the panel's bmPurchaseSelect and
		// points the message's target at the panel.
		Engine.prefabSetup["PopPanelHeroShop"] += go =>
		{
			PopPanelHeroShop shop = go.GetComponent<PopPanelHeroShop>();
			shop.bmPurchaseSelect = go.transform.Find("goBtnPurchaseSelect").GetComponent<UIButtonMessage>();
			shop.bmPurchaseSelect.target = go;
			go.transform.Find("btnShield/spriteShieldLock").GetComponent<UISprite>().spriteName = "locked";
		};
		// The root spec names no class of its own, only the checkbox and collider that Radio below
		// needs.
		Parts("ComponentCharacterMini", ":UICheckbox,BoxCollider", "go_sale:UISprite", "spriteLock:UISprite");
		Engine.prefabSetup["ComponentCharacterMini"] += go =>
		{
			Radio(go.transform, null, false, go);
			go.transform.Find("go_sale").GetComponent<UISprite>().spriteName = "sale";
			go.transform.Find("spriteLock").GetComponent<UISprite>().spriteName = "locked";
		};
		Parts("PopPanelSkill", Rows(":PopPanelSkill", "btnClose>OnClose", "bmPurchase:UIButtonFunctionalIntegrate", "bmPurchase>OnClickPurchase", "bmPurchase/labelBtnPurchaseSub:UILabel",
			"bmPurchase/labelBtnPurchasePrice:UILabel", "bmPurchase/go_discount_price/label_discount_price_org:UILabel", "bmPurchase/go_discount_price/label_discount_price:UILabel",
			"labelItem#{0}:UILabel", 3));
		Parts("PopPanelUniqueWeapon", ":PopPanelUniqueWeapon", "btnClose>OnClose");

		// the IAP shop and VIP
		Parts("PopPanelIap", ":PopPanelIap", "btnClose>OnClose");
		// The button line has an empty path. Parts therefore adds ':BoxCollider,UIButtonMessage'
		// to the root itself and wires the root as the button.
		Parts("ComIap", ":ComIap,UIDragPanelContents", ">OnClickPurchase", "go_bonus:UISprite", "go_sale:UISprite");
		Engine.prefabSetup["ComIap"] += go => { go.transform.Find("go_bonus").GetComponent<UISprite>().spriteName = "bonus"; go.transform.Find("go_sale").GetComponent<UISprite>().spriteName = "sale"; };
		// Three type tabs, cbType#0 to #2. The setup's loop of 3 must match this count.
		Parts("PopPanelVIP", Rows(":PopPanelVIP", "btnClose>OnClose", "cbType#{0}:UICheckbox,BoxCollider", 3));
		for (int i = 0; i < 5; i++)
		{
			// For card i this yields lines such as 'card#2:ComVIPPurchase' and
			// 'card#2/goBtnPurchase/labelBtnPrice:UILabel'. The purchase button is declared with
			// its components rather than with '>' because the setup wires it to the card instead
			// of the panel root.
			Parts("PopPanelVIP", Lines("card#" + i, i, ":ComVIPPurchase", "/goBtnPurchase:BoxCollider,UIButtonMessage", "/goBtnPurchase/labelBtnPrice:UILabel",
				"/goBtnPurchase/go_discount_price/label_discount_price_org:UILabel", "/goBtnPurchase/go_discount_price/label_discount_price:UILabel"));
			Parts("PopPanelVIP", "!card#" + i + "/go_discount:UISprite");
		}
		Engine.prefabSetup["PopPanelVIP"] += go =>
		{
			for (int i = 0; i < 3; i++) Radio(go.transform.Find("cbType#" + i), go.transform, i == 0, null);
			// Counts to the five cards declared above. Each card learns its index, and its button
			// is wired with the card as the second argument, where Parts would pass the panel's
			// root.
			for (int i = 0; i < 5; i++)
			{
				Transform card = go.transform.Find("card#" + i);
				card.GetComponent<ComVIPPurchase>().index = i;
				card.Find("go_discount").GetComponent<UISprite>().spriteName = "sale";
				Button(card.Find("goBtnPurchase"), card, "OnClickPurchase");
			}
		};
	}

	// Adds parts to a prefab's table entry ("path:Class,Class" as in Prefabs.cs; "path>Method" a button, with a
	// collider, sending Method to the prefab's root), keeping what others gave it.
	static void Parts(string name, params string[] lines)
	{
		string[] had;
		// An existing entry's lines are copied into the list and the new ones appended, so calling
		// Parts twice for one name accumulates lines.
		List<string> spec = Engine.prefabs.TryGetValue(name, out had) ? had.ToList() : new List<string>();
		List<KeyValuePair<string, string>> buttons = new List<KeyValuePair<string, string>>();
		foreach (string line in lines)
		{
			// For example, 'goBtnYes>OnClick1' becomes the spec line
			// 'goBtnYes:BoxCollider,UIButtonMessage' plus the pair (goBtnYes, OnClick1). Lines
			// without '>' go in as they are.
			int at = line.IndexOf('>');
			if (at < 0) { spec.Add(line); continue; }
			spec.Add(line.Substring(0, at) + ":BoxCollider,UIButtonMessage");
			buttons.Add(new KeyValuePair<string, string>(line.Substring(0, at), line.Substring(at + 1)));
		}
		Engine.prefabs[name] = spec.ToArray();
		// The setup already stored under the name, possibly none, is captured now. The new setup
		// calls it first and then wires only this call's buttons, so earlier Parts calls and +=
		// additions keep running in their order.
		Action<GameObject> before;
		Engine.prefabSetup.TryGetValue(name, out before);
		Engine.prefabSetup[name] = go =>
		{
			if (before != null) before(go);
			// An empty path, from a line starting with '>', names the root.
			foreach (KeyValuePair<string, string> b in buttons)
				Button(b.Key.Length == 0 ? go.transform : go.transform.Find(b.Key), go.transform, b.Value);
			// a button helper left unset in the editor finds its widgets under itself
			foreach (UIButtonFunctionalIntegrate bfi in go.GetComponentsInChildren<UIButtonFunctionalIntegrate>(true))
				if (bfi.widgetRoot == null) bfi.widgetRoot = bfi.gameObject;
		};
	}

	// The lines with "{0}" repeated for each index below count, the others once.
	static string[] Rows(params object[] lines)
	{
		// The count must be the last argument and a boxed int, or the cast throws; every other
		// argument is cast to string. A count of 0 drops the '{0}' lines entirely.
		int count = (int)lines[lines.Length - 1];
		return lines.Take(lines.Length - 1).Cast<string>().SelectMany(l => l.Contains("{0}") ? Enumerable.Range(0, count).Select(i => string.Format(l, i)) : new[] { l }).ToArray();
	}

	// The lines, each prefixed and with "{0}" the index.
	static string[] Lines(string prefix, int index, params string[] lines)
	{
		// string.Format leaves a piece without '{0}' unchanged, so such a piece gets only the
		// prefix.
		return lines.Select(l => prefix + string.Format(l, index)).ToArray();
	}

	// A toggle of a radio group under root (or alone), telling receiver of its changes (OnActivate).
	static void Radio(Transform toggle, Transform root, bool startsChecked, GameObject receiver)
	{
		// toggle must carry a UICheckbox. A null root leaves it outside any group.
		UICheckbox cb = toggle.GetComponent<UICheckbox>();
		cb.radioButtonRoot = root;
		cb.startsChecked = startsChecked;
		cb.eventReceiver = receiver;
	}
}
