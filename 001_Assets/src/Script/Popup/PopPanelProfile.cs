/*
 * Popup that shows one profile card in three modes: the local member (UpdateMemberProfile), a
 * friend (UpdateFriendProfile) or a ranked player (UpdateTopMember). Each mode fills the shared
 * labels, calls SetVIP for the crest, frame and background, and sets bmBtn.functionName so the
 * single action button goes to OnClickDelete, OnClickBind or OnClickInviteFromTop. otherID holds
 * the sID of the friend or ranked player on screen, and the delete and invite handlers read it
 * later. The static self is set in Awake and is how Active and other panels reach this instance.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

[Serializable]
public class PopPanelProfile : BasePopPanel {			// profile, friend
	public UILabel 				labelMemberLv;
	public UILabel				labelInviteCodeTitle;
	public UILabel 				labelInviteCode;
	public UILabel				labelExpBonusTitle;
	public UILabel				labelExpBonus;
	public UILabel				labelProgressTitle;
	public UILabel 				labelProgress;
	public UILabel				labelBossKillTitle;
	public UILabel 				labelBossKill;
	public UILabel				labelTotalKillTitle;
	public UILabel 				labelTotalKill;
	public UILabel				labelNotice;
	public UILabel				labelBtn;
	
	public UIButtonFunctionalIntegrate bfiBtn;
	public UIButtonMessage				bmBtn;
	
	public GameObject			go_frame_novip;
	public GameObject			go_frame_vip;
	
	public GameObject			go_bg_novip;
	public GameObject			go_bg_vip;
	
	public GameObject			go_btn_base_vip;
	
	public Color				color_btn_novip = new Color(194, 191, 183);
	public Color				color_btn_vip	= new Color(221, 195, 107);
	
	public UISprite[]			spriteVIP = new UISprite[3];
	public UISprite 			spriteIcon;
	public UILabel				labelNickName;
	
	public UILabel				labelRoleLv;
	
	/// <summary>
	/// sID of the friend or ranked player last shown. Only UpdateFriendProfile and UpdateTopMember
	/// set it, so delete and invite act on whoever was displayed most recently.
	/// </summary>
	int							otherID;
	
	/// <summary>
	/// Tweeners on this object, cached on the first enable and replayed on each later enable.
	/// </summary>
	UITweener[]					twsEnable;
	
	UISprite					sprite_btn_base;
	
	[NonSerialized]
	public static PopPanelProfile	self;
	public override void Awake () {
		base.Awake();
		self = this;
		labelSub.text = MyTips.GetTip(1011);
		labelProgressTitle.text = MyTips.GetTip(4005);
		labelTotalKillTitle.text = MyTips.GetTip(4007);
		labelBossKillTitle.text = MyTips.GetTip(4003);
		labelExpBonusTitle.text = MyTips.GetTip(1054);
		// SetVIP tints this sprite, so Awake must run before any Update* call reaches SetVIP.
		sprite_btn_base = bfiBtn.GetWidget("ButtonBase") as UISprite;
	}
	
	public override void OnEnable () {
		base.OnEnable();
		// The first enable only caches the tweeners. Each later enable resets them and plays them
		// forward from the start.
		if (twsEnable == null) {
			twsEnable = gameObject.GetComponents<UITweener>();
		} else {
			for (int i = 0; i < twsEnable.Length; i++) {
				twsEnable[i].Reset();
				twsEnable[i].Play(true);
			}
		}
	}

	public override void OnDestroy () {
		base.OnDestroy();
		
		spriteIcon = null;
		sprite_btn_base = null;
		bfiBtn = null;
		for (int i = 0; i < spriteVIP.Length; i++)
			spriteVIP[i] = null;
		spriteVIP = null;
	}
	
	/// <summary>
	/// Switches frame, background and button base between their VIP and non-VIP variants and fills
	/// the three crest sprites using the "CrestL_" prefix. bfiBtn.ReSetOrgColor runs last, after
	/// the tint has been applied.
	/// </summary>
	public virtual void SetVIP (VIP vip) {
		bool isVIP = vip.IsVIP();
		sprite_btn_base.color = isVIP ? color_btn_vip : color_btn_novip;
		
		vip.SetVIPIcon("CrestL_", spriteVIP[0], spriteVIP[1], spriteVIP[2]);
		
		go_frame_novip.SetActive(!isVIP);
		go_frame_vip.SetActive(isVIP);
		
		go_bg_novip.SetActive(!isVIP);
		go_bg_vip.SetActive(isVIP);
		
		go_btn_base_vip.SetActive(isVIP);
		
		bfiBtn.ReSetOrgColor();
	}
	
	public virtual void UpdateFriendProfile (FriendInfo info) {
		SetCommonVisible(true);
		bfiBtn.SetVisible(true);
		labelInviteCodeTitle.text = MyTips.GetTip(3008);
		labelBtn.text = MyTips.GetTip(3010);
		
		labelNickName.text = info.name;
		labelMemberLv.text = "" + info.memberLv;
		labelRoleLv.text = "Lv " + info.abilityLv[0];
		// The stage index is 0-based, so it gets +1 for display: index 0 shows as 1.
		labelProgress.text = ColdText.Combine( MyTips.GetTip(4038), TableStageSetting.GetIndex(info.lastStage)+1);
		labelBossKill.text = ColdText.Combine( MyTips.GetTip(4035), info.bossKill);
		labelTotalKill.text = ColdText.Combine( MyTips.GetTip(4035), info.totalKill);
		// Member level n reads row n-1 of the stage table, and level 0 adds no table bonus. For
		// example, level 3 with list[2].plusRoleExp = 5 and a VIP bonus of 10 shows "15%".
		labelExpBonus.text = ((info.memberLv != 0 ? TableStageSetting.list[info.memberLv - 1].plusRoleExp : 0) + info.vip.FetchPlusExp()) + "%";
		labelNotice.text = "";
		FSTool.SetCharacterAvatar(info.characterID, spriteIcon);
		// In friend mode this label shows the last login through FSTool, not an invite code. Its
		// title is changed above to match.
		FSTool.SetLastLogin(labelInviteCode, info.login);
		SetVIP(info.vip);
		// Routes the shared button to the delete flow for this friend.
		bmBtn.functionName = "OnClickDelete";
		otherID = info.sID;
	}
	
	public virtual void OnClickDelete (GameObject go) {
		Debug.Log("Friend delete");
		// Looks the friend up by otherID. If the entry is gone, the click does nothing.
		FriendInfo fi = FriendInfo.list[otherID] as FriendInfo;
		if (fi != null) {
			string desc = ColdText.Combine( MyTips.GetTip(3047), fi.name );
			// The yes/no dialog calls back OnClickAlertBtn on this gameObject with the index of
			// the pressed button.
			PopPanelAlertMessage.ActiveYesNo(1001, MyTips.GetTip(3010), desc, gameObject, "OnClickAlertBtn", new string[] {MyTips.GetTip(10001), MyTips.GetTip(3025)} );
		}
	}
	
	public virtual void OnClickAlertBtn (int btn) {
		// Only button 0 confirms. It deletes the friend, re-enables the friend stage view,
		// refreshes the friend panel's count if that panel exists, then closes.
		if (btn == 0) {
			ComponentFriendInfo.Delete(otherID);
			UIFriendStage.self.enabled = true;
			if (PopPanelFriend.self != null) PopPanelFriend.self.UpdateFriendCount();
			OnClose(null);
		}
	}
	
	public virtual void UpdateMemberProfile () {
		SetCommonVisible(true);
		SetVIP(VIP.GetLocal());
		// The bind button and its notice appear only while the account still needs binding.
		if (MemberProfile.needBind) {
			labelBtn.text = MyTips.GetTip(4036);
			labelNotice.text = MyTips.GetTip(4037);
		} else labelNotice.text = "";
		bfiBtn.SetVisible(MemberProfile.needBind);
		FSTool.SetCharacterAvatar(MemberProfile.useCharacter, spriteIcon);
		labelNickName.text = MemberProfile.name;
		labelMemberLv.text = "" + MemberProfile.lv;
		// The local role level is stored 0-based, so it gets +1, while a friend's abilityLv[0] is
		// shown as it is.
		labelRoleLv.text = "Lv " + (MyCharacterInfo.current.lv[0]+1);
		labelInviteCodeTitle.text = MyTips.GetTip(4004);
		labelInviteCode.text = MemberProfile.inviteCode;
		labelProgress.text = ColdText.Combine( MyTips.GetTip(4038), TableStageSetting.GetIndex(MemberProfile.GetLastStage())+1 );
		labelTotalKill.text = ColdText.Combine( MyTips.GetTip(4035), MemberProfile.kill);
		labelBossKill.text = ColdText.Combine( MyTips.GetTip(4035), MemberProfile.killBoss);
		labelExpBonus.text = ((MemberProfile.lv != 0 ? TableStageSetting.list[MemberProfile.lv-1].plusRoleExp : 0) + VIP.FetchLocalPlusExp()) + "%";
		bmBtn.functionName = "OnClickBind";
	}
	
	public virtual void OnClickBind (GameObject go) {
		Debug.Log("OnClickBind");
		// Starts the external login flow. The result arrives in OnFinishedBind.
		DaldarioPlugin.Login(MyGameSetting.daldario_game_id, MyGameSetting.daldario_lang_index, true, OnFinishedBind);
	}
	
	public virtual void OnFinishedBind (string member, string type) {
		// A returned type of "PLAY" means still unbound. Any other type counts as bound: it hides
		// the button, clears the notice and saves the bind state.
		MemberProfile.needBind = type.Equals("PLAY");
		if (!MemberProfile.needBind) {
			bfiBtn.SetVisible(false);
			labelNotice.text = "";
			GameSaveLoad.SaveBind();
		}
	}
	
	/// <summary>
	/// Nickname, role level and exp bonus labels are not toggled here.
	/// </summary>
	public virtual void SetCommonVisible (bool visible) {
		labelMemberLv.enabled = visible;
		labelProgress.enabled = visible;
		labelBossKill.enabled = visible;
		labelTotalKill.enabled = visible;
		labelInviteCode.enabled = visible;
		labelNotice.enabled = visible;
	}
	
	public virtual void OnClickInvite (GameObject go) {
	}
	
	public virtual void OnReceiveInviteFriend (string data) {
		Debug.Log("*OnReceiveInviteFriend : " + data);
		JsonData jd = JsonMapper.ToObject<JsonData>(data);
		
		// Result "1" shows the success notice. On failure only code "1039" sets a notice, and
		// other codes leave the previous text in place.
		if (jd["result"].ToString() == "1") {
			labelNotice.text = MyTips.GetTip(3027);
		} else {
			string errorstr = (jd["code"]).ToString();
			if (errorstr == "1039") labelNotice.text = MyTips.GetTip(3043);
		}
		// Re-enables the button that InviteFriend disabled while waiting for this reply.
		bfiBtn.EnableButton(true);
	}
	
	public virtual void UpdateTopMember (RankData rd) {
		SetCommonVisible(true);
		labelInviteCodeTitle.text = MyTips.GetTip(3008);
		labelBtn.text = MyTips.GetTip(3005);
		
		labelNickName.text = rd.name;
		labelMemberLv.text = "" + rd.memberLv;
		labelRoleLv.text = "Lv " + rd.currentRoleLv;
		labelProgress.text = ColdText.Combine( MyTips.GetTip(4038), TableStageSetting.GetIndex(rd.lastStage)+1);
		labelBossKill.text = ColdText.Combine( MyTips.GetTip(4035), rd.bossKill);
		labelTotalKill.text = ColdText.Combine( MyTips.GetTip(4035), rd.totalKill);
		// Unlike the other modes, a ranked player at member level 0 gets
		// GameConst.initRoleBonusExp instead of 0.
		labelExpBonus.text = ((rd.memberLv != 0 ? TableStageSetting.list[rd.memberLv-1].plusRoleExp : GameConst.initRoleBonusExp) + rd.vip.FetchPlusExp()) + "%";
		labelNotice.text = "";
		FSTool.SetCharacterAvatar(rd.currentRole, spriteIcon);
		FSTool.SetLastLogin(labelInviteCode, rd.lastLogin);
		SetVIP(rd.vip);
		bfiBtn.SetVisible(true);
		bmBtn.functionName = "OnClickInviteFromTop";
		otherID = rd.sID;
	}
	
	public virtual void OnClickInviteFromTop (GameObject go) {
		InviteFriend();
	}
	
	public virtual void InviteFriend () {
		// When no more invites are allowed, a confirm box is shown and no request is sent.
		if (!FriendInfo.CanInviteFriend()) {
			PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(3044), MyTips.GetTip(10001) );
			return;
		}
		Hashtable send = new Hashtable();
		Hashtable data = new Hashtable();
		// The request body is the member token plus data holding an array with the one otherID and
		// mess_type 1.
		data.Add("friend_id", new int[] {otherID} );
		data.Add("mess_type", 1);
		send.Add("token", MemberProfile.token);
		send.Add("data", data);
		ServerCommunicate.CreateCommunicate("InviteFriend", ServerCommunicate.URL.AskFriend, send, new ServerCommunicate.OnReceive( OnReceiveInviteFriend ));
		bfiBtn.EnableButton(false);
	}
	
	/// <summary>
	/// Loads the panel prefab when no instance exists yet; its Awake sets self, and then the panel
	/// is activated.
	/// </summary>
	public static void Active () {
		if (self == null)
			GameAssetLoad.LoadUI("PopPanelProfile", false);
		self.gameObject.SetActive(true);
	}
}
