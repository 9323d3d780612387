// The stage's prefabs: the battle HUD, story, dialogue, help, loot, decoy sign, pause,
// revive, defeat, new-hero and result panels, with the parts the game finds in them and what the editor baked (the
// HUD's and the help's EditorSet, buttons wired to their handlers, the loot's triggers and times).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Prefabs
{
	static partial void FillStage()
	{
		// story: a tap anywhere turns the page, Skip ends it, the check box stops stories from showing
		Engine.prefabs["UIPlayStory"] = new[] { ":GameStory,BoxCollider,UIButtonMessage", "textShow:UILabelTextShow,UILabel",
			"btnSkip:BoxCollider,UIButtonMessage", "btnSkip/labelSkip:UILabel", "btnSwitch:BoxCollider,UIButtonMessage", "btnSwitch/spriteCheck:UISprite", "btnSwitch/labelNote:UILabel" };
		// An empty path wires the root's own message, so OnTap fires anywhere; OwnLabels binds
		// textShow to its label.
		Engine.prefabSetup["UIPlayStory"] = go => { Wire(go, "", "OnTap"); Wire(go, "btnSkip", "OnFinish"); Wire(go, "btnSwitch", "OnSwitchStory"); Sprite(go, "btnSwitch/spriteCheck", "check"); OwnLabels(go); };

		// dialogue: the upper (0) and lower (1) speaker, each base plate fading in before its text shows
		List<string> dialog = new List<string> { ":GameDialog,BoxCollider,UIButtonMessage", "goBtnSkip:BoxCollider,UIButtonMessage", "goBtnSkip/labelBtnSkip:UILabel" };
		// i = 1 gives textureCharacter#1, dialogTextShow#1, spriteBaseLoud#1 and
		// spriteBaseNormal#1, which DialogSetup reads for both indexes.
		for (int i = 0; i < 2; i++)
			dialog.AddRange(new[] { "textureCharacter#" + i + ":UITexture,TweenAlpha", "dialogTextShow#" + i + ":UILabelTextShow,UILabel",
				"!spriteBaseLoud#" + i + ":UISprite,TweenScale", "!spriteBaseNormal#" + i + ":UISprite,TweenScale" });
		Engine.prefabs["UIPlayDialog"] = dialog.ToArray();
		Engine.prefabSetup["UIPlayDialog"] = DialogSetup;

		// loot: gold (3000), gems (3001), magic stones that are the hero's EXP (3002), materials; it lies 10 seconds
		// (blinking after 7), is drawn to the hero once within its outer trigger and taken at its inner one
		foreach (KeyValuePair<string, LootType> loot in new Dictionary<string, LootType> { { "loot3000", LootType.gold }, { "loot3001", LootType.gem },
			{ "loot3002", LootType.stoneAtk }, { "loot10100", LootType.mat }, { "loot10200", LootType.mat } })
		{
			// The lambda keeps this pass's type.
			LootType type = loot.Value;
			// Assignment replaces any earlier table or setup for these names.
			Engine.prefabs[loot.Key] = new[] { ":ComponentLoot", "body:MeshRenderer", "outCollider:BoxCollider", "inCollider:BoxCollider" };
			Engine.prefabSetup[loot.Key] = go => LootSetup(go, type);
		}

		// the decoy sign (item 1000) is the role its decoy puts before the enemies
		Engine.prefabSetup["item1000"] = go => go.GetComponent<DummyAI>().baseAI = go.GetComponent<BaseAI>();

		// the battle HUD and the controls help, as their EditorSet (the editor's Arrange button) wired them
		Engine.prefabs["PanelGamePlay"] = GamePlayParts().ToArray();
		Engine.prefabSetup["PanelGamePlay"] = go =>
		{
			go.GetComponent<GamePlay>().EditorSet();
			// This runs after EditorSet, so each helper's widgetRoot ends as itself, whatever
			// EditorSet put there.
			foreach (UIButtonFunctionalIntegrate b in go.GetComponentsInChildren<UIButtonFunctionalIntegrate>(true)) b.widgetRoot = b.gameObject;
		};
		Engine.prefabs["PanelHelp"] = new[] { ":GameInfo", "coninfo_lefthand/buttonmoveinfo:UILabel", "coninfo_lefthand/pressL:UILabel",
			"coninfo_righthand/buttonattack1:UISprite", "coninfo_righthand/buttonattack2:UISprite", "coninfo_righthand/buttonattackinfo1:UILabel",
			"coninfo_righthand/buttonattackinfo2:UILabel", "coninfo_righthand/buttonitem:UISprite", "coninfo_righthand/buttoniteminfo:UILabel",
			"coninfo_righthand/buttonrun:UISprite", "coninfo_righthand/buttonruninfo:UILabel", "coninfo_righthand/buttonskill:UISprite",
			"coninfo_righthand/buttonskillinfo:UILabel", "coninfo_righthand/pressR:UILabel" };
		Engine.prefabSetup["PanelHelp"] = go => go.GetComponent<GameInfo>().EditorSet();

		// pause: the star conditions and the materials found so far, Resume (a 3-2-1 count), Home
		List<string> pause = new List<string> { ":GamePause", "labelCD:UILabel,TweenScale,TweenAlpha", "group/labelPause:UILabel", "group/btnResume:BoxCollider,UIButtonMessage",
			"group/bmHome:BoxCollider,UIButtonMessage", "group/goBtnSwitch:BoxCollider,UIButtonMessage", "group/goBtnSwitch/labelBtnSwicth:UILabel",
			"group/goStarHint/labelConditionTitle:UILabel", "group/goStarHint/labelConditionDesc:UILabel", "!group/goPageMaterial/labelTitleMaterial:UILabel" };
		// labelCondition#0…#2, one per star.
		for (int i = 0; i < 3; i++) pause.Add("group/goStarHint/labelCondition#" + i + ":UILabel");
		// Seven slots: !group/goPageMaterial/goMat#0 with its labelMatLv#0, labelMatAmount#0 and
		// spriteMat#0, and so on up to #6.
		pause.AddRange(MatRows("group/goPageMaterial/", 7));
		Engine.prefabs["UIPlayPause"] = pause.ToArray();
		Engine.prefabSetup["UIPlayPause"] = go =>
		{
			Wire(go, "group/btnResume", "OnResume");
			Wire(go, "group/goBtnSwitch", "OnClickSwitch");
			GamePause p = go.GetComponent<GamePause>();
			// Both countdown tweens come from labelCD, which the table gives TweenScale and
			// TweenAlpha.
			p.tweenScaleCD = go.transform.Find("labelCD").GetComponent<TweenScale>();
			p.tweenAlphaCD = go.transform.Find("labelCD").GetComponent<TweenAlpha>();
		};

		// defeat: "tap to continue" comes when the title's tween ends
		Engine.prefabs["UIPlayFail"] = new[] { ":GameFail", "labelDefeat:UILabel,TweenScale", "labelDie:UILabel", "labelContinue:UILabel" };
		// The tweener on labelDefeat, its TweenScale, calls OnTweenEnd on the root when it
		// finishes.
		Engine.prefabSetup["UIPlayFail"] = go => { UITweener t = go.transform.Find("labelDefeat").GetComponent<UITweener>(); t.eventReceiver = go; t.callWhenFinished = "OnTweenEnd"; };

		// the new hero's banner, one a tween
		Engine.prefabs["PanelNewStuff"] = new[] { ":GameNewStuff", "labelNew:UILabel", "labelContent:UILabel,TweenScale" };
		Engine.prefabSetup["PanelNewStuff"] = go => go.GetComponent<GameNewStuff>().tween = go.transform.Find("labelContent").GetComponent<UITweener>();

		// the stage's result: EXP, gold, time and HP scores, stars (a gem each new one), materials, Back
		List<string> result = new List<string> { ":GameResult", "!goBtnBack:BoxCollider,UIButtonMessage,UISprite", "goStage", "!goMaster" };
		// Each star goStar#i holds its gem goGem#i; the setup names the same paths for i below 3.
		for (int i = 0; i < 3; i++) result.AddRange(new[] { "goStage/goStar#" + i + ":UISprite", "goStage/goStar#" + i + "/goGem#" + i + ":UISprite" });
		// With an empty path the slots sit at the root, from !goMat#0 to goMat#5.
		result.AddRange(MatRows("", 6));
		Engine.prefabs["UIPlayResult"] = result.ToArray();
		Engine.prefabSetup["UIPlayResult"] = go =>
		{
			Wire(go, "goBtnBack", "OnClickBack");
			go.transform.Find("goBtnBack").GetComponent<UISprite>().spriteName = "btn_back";
			for (int i = 0; i < 3; i++)
			{
				go.transform.Find("goStage/goStar#" + i).GetComponent<UISprite>().spriteName = "star1";
				go.transform.Find("goStage/goStar#" + i + "/goGem#" + i).GetComponent<UISprite>().spriteName = "gem";
			}
		};
		Engine.prefabs["UIPlayMissionResult"] = new[] { ":GameMissionResult", "!goBtn:BoxCollider,UIButtonMessage", "goBtn/labelBtnHome:UILabel" };
		Engine.prefabSetup["UIPlayMissionResult"] = go => Wire(go, "goBtn", "OnClickHome");

		// revive for gems (the price, or the sale price in a sale)
		Engine.prefabs["PopPanelRevival"] = new[] { ":PopPanelRevival", "btnClose:BoxCollider,UIButtonMessage", "btnBuy:BoxCollider,UIButtonMessage", "btnBuy/labelBtn:UILabel",
			"btnBuy/labelBtnPrice:UILabel", "!btnBuy/go_discount_price",
			"btnBuy/go_discount_price/label_discount_price:UILabel", "btnBuy/go_discount_price/label_discount_price_org:UILabel" };
		Engine.prefabSetup["PopPanelRevival"] = go => { Wire(go, "btnClose", "OnClose"); Wire(go, "btnBuy", "OnClickPurchase"); };
	}

	// The battle HUD as GamePlay.EditorSet finds it: the weapon, rush, skill, item and pause buttons (with the
	// fill, icon and count widgets PlayerWidgetController works), the player's bars, the enemy's bar, the timer,
	// the boss bar and the kill progress.
	static IEnumerable<string> GamePlayParts()
	{
		// The parts are yielded lazily; ToArray in FillStage runs the sequence once.
		yield return ":GamePlay";
		yield return "BossHp/FilledSprite:UISprite";
		// All six buttons get a collider and a sprite; only four have an Icon, and Button2_Flee
		// and Button_Pause have none.
		foreach (string b in new[] { "Button1_Wpn1", "Button1_Wpn2", "Button2_Flee", "Button3_UseSkill", "Button4_UseItem", "Button_Pause" })
			yield return b + ":BoxCollider,UISprite";
		foreach (string b in new[] { "Button1_Wpn1", "Button1_Wpn2", "Button3_UseSkill", "Button4_UseItem" })
			yield return b + "/Icon:UISprite";
		yield return "Button3_UseSkill/FilledSprite:UISprite";
		yield return "Button4_UseItem/FilledSprite:UISprite";
		yield return "Button4_UseItem/Label:UILabel";
		yield return "Player Infomation/Coin Bar/coinnum:UILabel";
		yield return "Player Infomation/Flee Bar/FilledSprite:UISprite";
		yield return "Player Infomation/Flee Bar/FilledSprite - skill:UISprite";
		yield return "Player Infomation/HerosHeart:TweenScale";
		yield return "Player Infomation/HerosHeart/spritefill:UISprite";
		yield return "Player Infomation/magicstone/stone0q:UILabel";
		yield return "!Player Infomation/Shield";
		yield return "SEnemyHp/FilledSprite:UISprite";
		yield return "Timer/timenum:UILabel";
		yield return "!sliderProgress:UISlider";
	}

	// rows of material slots: goMat#i (hidden until filled) with its level, amount and icon
	static IEnumerable<string> MatRows(string path, int count)
	{
		for (int i = 0; i < count; i++)
		{
			// The '!' comes before the whole path, so path must end in '/' or be "".
			yield return "!" + path + "goMat#" + i;
			yield return path + "goMat#" + i + "/labelMatLv#" + i + ":UILabel";
			yield return path + "goMat#" + i + "/labelMatAmount#" + i + ":UILabel";
			yield return path + "goMat#" + i + "/spriteMat#" + i + ":UISprite";
		}
	}

	static void LootSetup(GameObject go, LootType type)
	{
		ComponentLoot loot = go.GetComponent<ComponentLoot>();
		loot.type = type;
		loot.mytimeDisappear.Set_Block(10f);
		loot.mytimeTwinkle.Set_Block(7f);
		loot.outCollider = go.transform.Find("outCollider").GetComponent<BoxCollider>();
		// Both colliders are triggers. The tags item and item_in must exist in the project's tag
		// list, or setting them throws.
		loot.outCollider.isTrigger = true;
		loot.outCollider.gameObject.tag = "item";
		BoxCollider inner = go.transform.Find("inCollider").GetComponent<BoxCollider>();
		inner.isTrigger = true;
		// Only the inner trigger is resized, to 0.5 × 1 × 0.5 in its local units; the outer keeps
		// the prefab's size.
		inner.size = new Vector3(0.5f, 1f, 0.5f);
		inner.gameObject.tag = "item_in";
	}

	// A text show writes on the label it sits on.
	static void OwnLabels(GameObject prefab)
	{
		// The true includes inactive children.
		foreach (UILabelTextShow t in prefab.GetComponentsInChildren<UILabelTextShow>(true))
			t.label = t.GetComponent<UILabel>();
	}

	static void DialogSetup(GameObject go)
	{
		GameDialog d = go.GetComponent<GameDialog>();
		OwnLabels(go);
		Wire(go, "", "OnTap");
		Wire(go, "goBtnSkip", "OnClickSkip");
		for (int i = 0; i < 2; i++)
		{
			// tweenRole, tweenBaseLoud and tweenBaseNormal must already be arrays of length 2 or
			// more, or these stores throw.
			d.tweenRole[i] = go.transform.Find("textureCharacter#" + i).GetComponent<UITweener>();
			// Transform.Find also finds inactive children, so the hidden base plates are reached.
			d.tweenBaseLoud[i] = go.transform.Find("spriteBaseLoud#" + i).GetComponent<UITweener>();
			d.tweenBaseNormal[i] = go.transform.Find("spriteBaseNormal#" + i).GetComponent<UITweener>();
		}
	}

	// The button at path (the prefab's root when "") sends function to the prefab's root component on a click.
	static void Wire(GameObject prefab, string path, string function)
	{
		// This sets both the target and the function, replacing any values left in the prefab.
		UIButtonMessage message = (path.Length == 0 ? prefab.transform : prefab.transform.Find(path)).GetComponent<UIButtonMessage>();
		message.target = prefab;
		message.functionName = function;
	}
}
