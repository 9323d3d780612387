// The social screens' prefabs: the lobby's "new" marks and banner, the announcement, the reward inbox,
// the daily reward, the gift code, friends, their messages, adding a friend, the profile card, friends on the
// map, the stage rankings, missions and the tutorials, with the parts the game finds in them and what the
// editor baked (buttons wired to their handlers, checkboxes to their rows).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Prefabs
{
	/// <summary>
	/// Most prefabs here get their spec and setup by plain assignment, which replaces whatever was
	/// stored. Only the lobby and the stage panel are extended, and they read their existing
	/// entries first.
	/// </summary>
	static partial void FillSocial()
	{
		// the lobby's "new" marks on its buttons, and where its banners slide in
		string[] marks = { "0/goFriend", "1/goMission", "2/goPrepare", "4/goAnnouncement", "5/goAward" };
		// Reads the lobby's current spec through the indexer, so the lobby must already be
		// registered. The notification node is appended without components.
		Engine.prefabs["Lobby"] = Engine.prefabs["Lobby"].Concat(marks.Select(m => "LobbyMain/buttonEventListeners#" + m + ":UISprite")).Concat(new[] { "LobbyMain/nodeNotification" }).ToArray();
		// The previous setup is captured and called before the marks get their 'new' sprite. There
		// is no null check, so the lobby must already have a setup.
		Action<GameObject> lobby = Engine.prefabSetup["Lobby"];
		Engine.prefabSetup["Lobby"] = go => { lobby(go); foreach (string m in marks) Sprite(go, "LobbyMain/buttonEventListeners#" + m, "new"); };
		Engine.prefabs["UILobbyNotification"] = new[] { ":AutoItemNote,TweenPosition", "label:UILabel,TweenScale" };
		// The note's TweenPosition gets 2 seconds and its label's TweenScale gets 1 second.
		Engine.prefabSetup["UILobbyNotification"] = go => { Tween(go.transform, 2f); Tween(go.transform.Find("label"), 1f); };

		// Panel appends labelSub and the close button's collider and message, so
		// btnClose/labelClose can be listed before btnClose itself.
		Engine.prefabs["PopPanelAnnouncement"] = Panel(":PopPanelAnnouncement", "labelContent:UILabel", "btnClose/labelClose:UILabel");
		Engine.prefabSetup["PopPanelAnnouncement"] = go => Buttons(go, "btnClose", "OnClose");

		// the reward inbox and its rows, the daily reward and its days, the gift code
		Engine.prefabs["PopPanelReward"] = Panel(":PopPanelReward", "labelNotice:UILabel", "uiTable:UITable",
			"go_one/btnDaily:BoxCollider,UIButtonMessage", "go_one/btnDaily/labelBtnDaily:UILabel",
			"go_two/btnDaily2:BoxCollider,UIButtonMessage", "go_two/btnDaily2/label_btn_Daily2:UILabel",
			"go_two/btnRedeem:BoxCollider,UIButtonMessage", "go_two/btnRedeem/label_btn_redeem:UILabel");
		// Both daily buttons send the same OnClickDaily; redeem has its own handler.
		Engine.prefabSetup["PopPanelReward"] = go => Buttons(go, "btnClose", "OnClose", "go_one/btnDaily", "OnClickDaily", "go_two/btnDaily2", "OnClickDaily", "go_two/btnRedeem", "OnClickRedeem");
		Engine.prefabs["ComReward"] = new[] { ":ComponentRewardInfo", "spriteIcon:UISprite", "labelName:UILabel", "labelDescription:UILabel", "btnGet:BoxCollider,UIButtonMessage", "btnGet/labelButton:UILabel" };
		Engine.prefabSetup["ComReward"] = go => Buttons(go, "btnGet", "OnClickButton");
		Engine.prefabs["PopPanelDailyReward"] = Panel(":PopPanelDailyReward", "labelGet:UILabel", "labelNotice:UILabel", "uiTable:UITable", "tfDayEffect:UISprite");
		Engine.prefabSetup["PopPanelDailyReward"] = go => { Buttons(go, "btnClose", "OnClose"); Sprite(go, "tfDayEffect", "today"); };
		Engine.prefabs["ComDailyReward"] = new[] { ":ComReward", "labelDay:UILabel", "spriteIcon:UISprite", "labelContent:UILabel", "spriteCheck:UISprite" };
		Engine.prefabSetup["ComDailyReward"] = go => Sprite(go, "spriteCheck", "check");
		Engine.prefabs["PopPanelRedeem"] = Panel(":PopPanelRedeem", "label_redeem_title:UILabel", "inputRedeem:UIInput,BoxCollider",
			"btnSend:BoxCollider,UIButtonMessage", "btnSend/label_btn_send:UILabel", "btnCancel:BoxCollider,UIButtonMessage", "btnCancel/label_btn_cancel:UILabel");
		// Cancel sends OnClose, the same message as the close button.
		Engine.prefabSetup["PopPanelRedeem"] = go => Buttons(go, "btnClose", "OnClose", "btnSend", "OnClickSend", "btnCancel", "OnClose");

		// friends: the tabs (list, invitations, mail), the rows of friends and of messages
		Engine.prefabs["PopPanelFriend"] = Panel(":PopPanelFriend",
			"tabs/cbs#0:UICheckbox,BoxCollider", "tabs/cbs#0/sprite_tagbase_list:UISprite", "tabs/cbs#0/labelTagList:UILabel", "tabs/cbs#0/sprite_tagnew_list:UISprite",
			"tabs/cbs#1:UICheckbox,BoxCollider", "tabs/cbs#1/sprite_tagbase_req:UISprite", "tabs/cbs#1/labelTagReq:UILabel", "!tabs/cbs#1/go_new#0:UISprite",
			"tabs/cbs#2:UICheckbox,BoxCollider", "tabs/cbs#2/sprite_tagbase_mail:UISprite", "tabs/cbs#2/labelTagMail:UILabel", "!tabs/cbs#2/go_new#1:UISprite",
			"labelFriendCount:UILabel", "labelNoHint:UILabel", "draggablePanel:UIDraggablePanel,UIPanel",
			"draggablePanel/tableList:UITable", "draggablePanel/tableReq:UITable", "draggablePanel/tableMail:UITable", "go_list",
			"go_list/biSend:UIButtonFunctionalIntegrate,BoxCollider,UIButtonMessage", "go_list/biSend/labelBtnSend:UILabel",
			"go_list/biRequire:UIButtonFunctionalIntegrate,BoxCollider,UIButtonMessage", "go_list/biRequire/labelBtnRequire:UILabel",
			"btnAdd:BoxCollider,UIButtonMessage", "btnAdd/labelBtnAdd:UILabel");
		// Each tab joins a radio group rooted at its parent, tabs, with only the list tab checked
		// at start. The event receiver is left as it is, unlike Radio, which sets one.
		Engine.prefabSetup["PopPanelFriend"] = go =>
		{
			Buttons(go, "btnClose", "OnClose", "go_list/biSend", "OnClickSend", "go_list/biRequire", "OnClickRequire", "btnAdd", "OnClickAddFriend");
			// Only the invitation and mail tabs' new marks get a sprite name here.
			Sprite(go, "tabs/cbs#1/go_new#0", "new");
			Sprite(go, "tabs/cbs#2/go_new#1", "new");
			for (int i = 0; i < 3; i++)
			{
				UICheckbox tab = go.transform.Find("tabs/cbs#" + i).GetComponent<UICheckbox>();
				tab.radioButtonRoot = tab.transform.parent;
				tab.startsChecked = i == 0;
			}
		};
		Engine.prefabs["ComponentFriendInfo"] = new[] { ":ComponentFriendInfo,UICheckbox,BoxCollider", "spriteCharacter:UISprite", "spriteVIPBox:UISprite",
			"labelMemberLv:UILabel", "labelName:UILabel", "labelLogin:UILabel", "btnDetail:BoxCollider,UIButtonMessage", "btnDetail/labelBtn:UILabel" };
		// Row makes the friend row a checkbox that is unchecked at start and reports to itself.
		Engine.prefabSetup["ComponentFriendInfo"] = go => { Buttons(go, "btnDetail", "OnClickDetail"); Row(go); };
		Engine.prefabs["ComponentFriendMessage"] = new[] { ":ComponentFriendMessage", "spriteMessageIcon:UISprite", "labelMessageTitle:UILabel", "labelMessageInfo:UILabel",
			"buttonYes:BoxCollider,UIButtonMessage", "buttonYes/labelButtonYes:UILabel", "buttonNo:BoxCollider,UIButtonMessage", "buttonNo/labelButtonNo:UILabel" };
		Engine.prefabSetup["ComponentFriendMessage"] = go => Buttons(go, "buttonYes", "OnClickYes", "buttonNo", "OnClickNo");
		Engine.prefabs["PopPanelAddFriend"] = Panel(":PopPanelAddFriend", "input:UIInput,BoxCollider", "label_hint:UILabel", "label_error:UILabel",
			"bfi_search:UIButtonFunctionalIntegrate,BoxCollider,UIButtonMessage", "bfi_search/label_btn_search:UILabel",
			"go_card/bfi_invite:UIButtonFunctionalIntegrate,BoxCollider,UIButtonMessage", "go_card/bfi_invite/label_btn_invite:UILabel",
			"go_card/sprite_icon:UISprite", "go_card/label_member_name:UILabel", "go_card/label_member_lv:UILabel", "go_card/label_role_lv:UILabel",
			"go_card/label_login_title:UILabel", "go_card/label_login:UILabel", "go_card/label_progress_title:UILabel", "go_card/label_progress:UILabel",
			"go_card/label_kill_boss_title:UILabel", "go_card/label_kill_boss:UILabel", "go_card/label_kill_total_title:UILabel", "go_card/label_kill_total:UILabel",
			"go_card/go_vip/sprite_vip#0:UISprite", "go_card/go_vip/sprite_vip#1:UISprite", "go_card/go_vip/sprite_vip#2:UISprite", "go_card/go_vip_none");
		Engine.prefabSetup["PopPanelAddFriend"] = go => Buttons(go, "btnClose", "OnClose", "bfi_search", "OnClickSearch", "go_card/bfi_invite", "OnClickInvite");
		Engine.prefabs["PopPanelProfile"] = Panel(":PopPanelProfile", "spriteIcon:UISprite", "labelNickName:UILabel", "labelMemberLv:UILabel", "labelRoleLv:UILabel",
			"labelInviteCodeTitle:UILabel", "labelInviteCode:UILabel", "labelExpBonusTitle:UILabel", "labelExpBonus:UILabel", "labelProgressTitle:UILabel",
			"labelProgress:UILabel", "labelBossKillTitle:UILabel", "labelBossKill:UILabel", "labelTotalKillTitle:UILabel", "labelTotalKill:UILabel", "labelNotice:UILabel",
			"bfiBtn:UIButtonFunctionalIntegrate,BoxCollider,UIButtonMessage", "bfiBtn/ButtonBase:UISprite", "bfiBtn/labelBtn:UILabel");
		Engine.prefabSetup["PopPanelProfile"] = go =>
		{
			// Buttons also points bfiBtn's helper at itself. bfiBtn's message is not wired by
			// name; it is stored on the panel's bmBtn with the panel as its target.
			Buttons(go, "btnClose", "OnClose");
			PopPanelProfile profile = go.GetComponent<PopPanelProfile>();
			profile.bmBtn = go.transform.Find("bfiBtn").GetComponent<UIButtonMessage>();
			profile.bmBtn.target = go;
		};
		// No setup is stored for this prefab here.
		Engine.prefabs["ComponentStageFriends"] = new[] { ":ComponentStageFriends,TweenPosition", "spriteIcon#0:UISprite", "spriteIcon#1:UISprite", "spriteIcon#2:UISprite",
			"labelName#0:UILabel", "labelName#1:UILabel", "labelName#2:UILabel" };

		// the stage panel's rankings (the world and friends tabs) and their rows
		Engine.prefabs["PopPanelStage"] = Engine.prefabs["PopPanelStage"].Concat(new[] { "uiTop/draggablePanel:UIDraggablePanel,UIPanel", "uiTop/draggablePanel/uiGrid:UIGrid",
			"uiTop/comPlayer:ComponentRankInfo,UIDragPanelContents" }).ToArray();
		// TryGetValue leaves stage null when no setup is stored, and the new setup then skips it.
		// After the earlier setup runs, the first UITop found, inactive ones included, gets
		// EditorSet; indexing [0] throws if none exists.
		Action<GameObject> stage;
		Engine.prefabSetup.TryGetValue("PopPanelStage", out stage);
		Engine.prefabSetup["PopPanelStage"] = go => { if (stage != null) stage(go); go.GetComponentsInChildren<UITop>(true)[0].EditorSet(); };
		Engine.prefabs["ComponentRankInfo"] = new[] { ":ComponentRankInfo,UIDragPanelContents,BoxCollider", "spriteCharacter:UISprite", "spriteMedal:UISprite",
			"labelRank:UILabel", "labelName:UILabel", "labelScore:UILabel" };

		// missions and their rows
		Engine.prefabs["PopPanelMission"] = Panel(":PopPanelMission", "labelMissionSub:UILabel", "labelNoMission:UILabel", "draggablePanel:UIDraggablePanel,UIPanel",
			"draggablePanel/uiTable:UITable", "goInfo/labelRemainTime:UILabel", "goInfo/labelRemainCount:UILabel", "goInfo/labelPointSub:UILabel",
			"goInfo/labelPoint:UILabel", "goInfo/goPage#0/labelDescription:UILabel", "!goInfo/goPage#1", "goInfo/goPage#1/labelRewardSub:UILabel",
			"goInfo/btnMore:BoxCollider,UIButtonMessage", "goInfo/btnMore/labeMore:UILabel", "goInfo/labelPage:UILabel",
			"bfiChallenge:UIButtonFunctionalIntegrate,BoxCollider", "bfiChallenge/labaelBtnChallenge:UILabel");
		// Adds five reward groups under goPage#1, three parts each. For example, i = 2 gives
		// goInfo/goPage#1/goReward#2/labelRewardPoint#2:UILabel with the matching icon and count.
		for (int i = 0; i < 5; i++)
			Engine.prefabs["PopPanelMission"] = Engine.prefabs["PopPanelMission"].Concat(new[] { "goInfo/goPage#1/goReward#" + i + "/labelRewardPoint#" + i + ":UILabel",
				"goInfo/goPage#1/goReward#" + i + "/spriteRewardIcon#" + i + ":UISprite", "goInfo/goPage#1/goReward#" + i + "/labelRewardCount#" + i + ":UILabel" }).ToArray();
		Engine.prefabSetup["PopPanelMission"] = go => Buttons(go, "btnClose", "OnClose", "goInfo/btnMore", "OnMore");
		Engine.prefabs["ComMission"] = new[] { ":ComMission,UICheckbox,BoxCollider", "labelSub:UILabel", "labelLv:UILabel" };
		// Row fits Action<GameObject>, so it is stored as the setup itself.
		Engine.prefabSetup["ComMission"] = Row;

		// the tutorials: the window of a step, the guide and its sections (each step of a section a button)
		Engine.prefabs["PopPanelTutorial"] = Panel(":PopPanelTutorial", "spriteShow:UISprite", "labelTitle:UILabel", "labelText:UILabel",
			"goBtnPrev:BoxCollider,UIButtonMessage", "goBtnNext:BoxCollider,UIButtonMessage");
		Engine.prefabSetup["PopPanelTutorial"] = go => Buttons(go, "btnClose", "OnClose", "goBtnPrev", "OnClickPrev", "goBtnNext", "OnClickNext");
		// Four labels give goBtn#0 to #3, with only goBtn#0 carrying labelAdventure; they send
		// OnClickBtn1 to OnClickBtn4. The part 'goBtn#3/!go_discount' is stored as
		// '!goBtn#3/go_discount'.
		Section(3, new[] { "labelAdventure", "", "", "" }, "goBtn#1/spriteBtn1:UISprite", "goBtn#1/labelBtn1Sub:UILabel", "goBtn#1/labelBtn1Lv:UILabel",
			"goBtn#2/spriteBtn2:UISprite,UIButtonScale", "goBtn#3/labelBtn3Sub:UILabel", "goBtn#3/labelBtn3Cost:UILabel", "goBtn#3/!go_discount");
		Section(4, new[] { "labelAdventure", "", "" }, "goBtn#2/labelBtn2Cost:UILabel", "goBtn#2/!go_discount");
		Section(5, new[] { "labelBtn0", "", "", "" }, "goBtn#1/spriteBtn1:UISprite", "goBtn#1/labelBtn1Sub:UILabel", "goBtn#1/labelBtn1Lv:UILabel",
			"goBtn#2/spriteBtn2:UISprite,UIButtonScale", "goBtn#3/labelBtn3Sub:UILabel", "goBtn#3/labelBtn3Cost:UILabel", "goBtn#3/!go_discount");
		// One label gives the single goBtn with goBtn/labelPress and goBtn/labelBtn0, sending
		// OnClickBtn0.
		Section(6, new[] { "labelBtn0" });
		// The empty label leaves only goBtn and its labelPress.
		Section(7, new[] { "" });
	}

	// A pop-up panel: its root, title and close button, and the given parts.
	static string[] Panel(params string[] parts)
	{
		return parts.Concat(new[] { "labelSub:UILabel", "btnClose:BoxCollider,UIButtonMessage" }).ToArray();
	}

	// A guide section: its buttons goBtn#0… (one goBtn when it has one step), the first shown, each with its
	// "press" note and label; a button sends OnClickBtn<n>, n counted from 0 for one step, from 1 for more.
	static void Section(int n, string[] labels, params string[] parts)
	{
		string name = "UITutorialSection" + n;
		// A single label switches to unnumbered names: goBtn and labelPress instead of goBtn#0 and
		// labelPress#0.
		bool one = labels.Length == 1;
		List<string> spec = new List<string> { ":" + name };
		for (int i = 0; i < labels.Length; i++)
		{
			string b = one ? "goBtn" : "goBtn#" + i;
			// Every button after the first gets the '!' mark.
			spec.Add((i > 0 ? "!" : "") + b + ":BoxCollider,UIButtonMessage");
			spec.Add(b + "/" + (one ? "labelPress" : "labelPress#" + i) + ":UILabel");
			// An empty string adds nothing beyond the button and its press note.
			if (labels[i].Length > 0) spec.Add(b + "/" + labels[i] + ":UILabel");
		}
		// Any '/!' moves the mark to the front, e.g. 'goBtn#2/!go_discount' becomes
		// '!goBtn#2/go_discount'.
		spec.AddRange(parts.Select(p => p.Contains("/!") ? "!" + p.Replace("/!", "/") : p));
		Engine.prefabs[name] = spec.ToArray();
		// Finds each button by the same names built above and wires it to the section's root.
		Engine.prefabSetup[name] = go =>
		{
			for (int i = 0; i < labels.Length; i++)
				Button(go.transform.Find(one ? "goBtn" : "goBtn#" + i), go.transform, "OnClickBtn" + (one ? 0 : i + 1));
		};
	}

	// Buttons of a prefab, as (path, function) pairs, wired to its root; its button helpers keep their widgets
	// under themselves.
	static void Buttons(GameObject go, params string[] pairs)
	{
		// Sets widgetRoot on every helper, inactive ones included, overwriting any value, whereas
		// Parts only fills in an unset one.
		foreach (UIButtonFunctionalIntegrate bfi in go.GetComponentsInChildren<UIButtonFunctionalIntegrate>(true))
			bfi.widgetRoot = bfi.gameObject;
		// pairs must hold an even count; an odd one makes pairs[i + 1] run past the end.
		for (int i = 0; i < pairs.Length; i += 2)
			Button(go.transform.Find(pairs[i]), go.transform, pairs[i + 1]);
	}

	// A row that is checked when touched, telling itself (OnActivate).
	static void Row(GameObject go)
	{
		// radioButtonRoot is left untouched, unlike in Radio.
		UICheckbox check = go.GetComponent<UICheckbox>();
		check.startsChecked = false;
		check.eventReceiver = go;
	}

	/// <summary>
	/// Throws when the path is not found, because Find then returns null, or when the object has no
	/// UISprite.
	/// </summary>
	static void Sprite(GameObject go, string path, string sprite)
	{
		go.transform.Find(path).GetComponent<UISprite>().spriteName = sprite;
	}

	/// <summary>
	/// GetComponents covers every UITweener on that object, such as both a TweenPosition and a
	/// TweenScale, but not those on its children.
	/// </summary>
	static void Tween(Transform t, float duration)
	{
		foreach (UITweener tween in t.GetComponents<UITweener>()) tween.duration = duration;
	}
}
