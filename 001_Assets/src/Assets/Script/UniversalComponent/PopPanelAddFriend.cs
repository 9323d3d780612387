/*
 * A popup for finding another player by nickname and sending them a friend invite. Awake fills the
 * fixed captions and stores the single instance in self, which Active uses to show the panel and
 * loads first if none exists. A search is refused locally when the name is already a friend or is
 * the player's own name; otherwise it goes to the server. A found player's profile fills the card,
 * and their id is kept for the invite. The invite reply hides the card and restores the hint and
 * buttons.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

[System.Serializable]
public class PopPanelAddFriend : BasePopPanel
{
    public UILabel label_hint;
    public UILabel label_error;
    public UILabel label_btn_search;
    public UILabel label_btn_invite;
    public UIButtonFunctionalIntegrate bfi_search;
    public UIButtonFunctionalIntegrate bfi_invite;

    public UISprite sprite_icon;
    public UISprite[] sprite_vip;
    public UILabel label_member_lv;
    public UILabel label_member_name;
    public UILabel label_role_lv;
    public UILabel label_login;
    public UILabel label_progress;
    public UILabel label_kill_boss;
    public UILabel label_kill_total;
    public UILabel label_login_title;
    public UILabel label_progress_title;
    public UILabel label_kill_boss_title;
    public UILabel label_kill_total_title;

    public UIInput input;
    public GameObject go_card;
    public GameObject go_vip;
    public GameObject go_vip_none;

    public UITweener[] tween_visible;

    /// <summary>
    /// Set to 1 once a search finds a player and reset to 0 each time the panel is enabled.
    /// </summary>
    private int state;
    /// <summary>
    /// Member id from the last successful search, sent by OnClickInvite; reopening the panel does
    /// not clear it.
    /// </summary>
    private int id_member;

    [System.NonSerialized]
    static public PopPanelAddFriend self;

    public override void Awake()
    {
        base.Awake();

        // Static handle that lets Active reuse this instance instead of loading another one.
        self = this;
        //初始化文字顯示
        labelSub.text = MyTips.GetTip(1007);
        label_hint.text = MyTips.GetTip(3035);
        label_btn_search.text = MyTips.GetTip(3048);
        label_btn_invite.text = MyTips.GetTip(3005);
        label_login_title.text = MyTips.GetTip(3008);
        label_progress_title.text = MyTips.GetTip(4005);
        label_kill_boss_title.text = MyTips.GetTip(4003);
        label_kill_total_title.text = MyTips.GetTip(4007);
    }
    public override void OnEnable()
    {
        base.OnEnable();

        // Runs on every show, so a card or error from an earlier search is hidden and the hint
        // comes back.
        state = 0;
        label_hint.enabled = true;
        label_error.enabled = false;
        go_card.SetActive(false);

        foreach (UITweener t in tween_visible)
        {
            // Reset before Play makes each show replay the tweens from their start, even when they
            // finished last time.
            t.Reset();
            t.Play(true);
        }
    }
    public override void OnDestroy()
    {
        sprite_icon = null;
        for (int i = 0; i < sprite_vip.Length; i++)
        {
            sprite_vip[i] = null;
        }
        sprite_vip = null;

        input = null;
    }
    public virtual void OnClickSearch(GameObject go)
    {
        label_hint.enabled = false;
        // Locks the search button until this search ends; every early return and the server reply
        // must unlock it, or it stays disabled.
        bfi_search.EnableButton(false);
        //檢查是否已有朋友
        if (FriendInfo.GetFriend(input.text) != null)
        {
            label_error.enabled = true;
            label_error.text = MyTips.GetTip(3028);
            bfi_search.EnableButton(true);
            return;
        }
        //檢查是否為自己
        if (input.text.Equals(MemberProfile.name))
        {
            label_error.enabled = true;
            label_error.text = MyTips.GetTip(3036);
            bfi_search.EnableButton(true);
            return;
        }
        //訪問伺服器尋找
        Hashtable content = new Hashtable();
        Hashtable data = new Hashtable();
        data.Add("nick_name", input.text);
        content.Add("token", MemberProfile.token);
        content.Add("data", data);
        // OnReceiveSearchFriend is the callback for this request.
        ServerCommunicate.CreateCommunicate("SearchFriend", ServerCommunicate.URL.SearchFriend, content, new ServerCommunicate.OnReceive[] { OnReceiveSearchFriend });
        // The nickname was already copied into data, so clearing the box does not change the
        // request.
        input.text = string.Empty;
    }
    public virtual void OnReceiveSearchFriend(String data)
    {
        Debug.Log("*Receive SearchFriend : " + data);
        JsonData result = JsonMapper.ToObject<JsonData>(data);
        // A hit needs result "1" and a non-empty data object; anything else takes the not-found
        // branch.
        if (result["result"].ToString() == "1" && result["data"].Count > 0)
        {
            if (result["data"].Count > 0)
            {
                state = 1;
                id_member = int.Parse(result["data"]["m_id"].ToString());
                label_member_lv.text = result["data"]["master_level"].ToString();
                label_member_name.text = result["data"]["nick_name"].ToString();
                label_kill_boss.text = result["data"]["boss_kill"].ToString();
                label_kill_total.text = result["data"]["total_kill"].ToString();
                label_role_lv.text = ("Lv " + int.Parse(result["data"]["current_role_level"].ToString()));
                // The stage table index is zero-based, so adding 1 gives the shown number: index 0
                // shows as 1.
                label_progress.text = ColdText.Combine(MyTips.GetTip(4038), new int[] { TableStageSetting.GetIndex(int.Parse(result["data"]["stage_f_id"].ToString())) + 1 });

                FSTool.SetLastLogin(label_login, result["data"]["last_login"].ToString());
                FSTool.SetCharacterAvatar(int.Parse(result["data"]["role_f_id"].ToString()), sprite_icon);

                VIP vip = new VIP();
                vip.TransformData(result["data"]["vip"].ToString());
                var isVIP = vip.IsVIP();
                // sprite_vip needs at least three entries; a shorter array throws here.
                vip.SetVIPIcon("CrestL_", sprite_vip[0], sprite_vip[1], sprite_vip[2]);
                // Exactly one of the two VIP objects stays active.
                go_vip_none.SetActive(!isVIP);
                go_vip.SetActive(isVIP);
            }
            label_error.enabled = false;
            go_card.SetActive(true);
        }
        else
        {
            label_error.enabled = true;
            label_error.text = MyTips.GetTip(3026);
            go_card.SetActive(false);
        }
        bfi_search.EnableButton(true);

    }
    public virtual void OnClickInvite(GameObject go)
    {
        ManagerReceive.SendInviteFriend(id_member, OnReceiveInviteFriend);
    }
    public virtual void OnReceiveInviteFriend(String data)
    {
        // Whatever the reply contains, the panel goes back to its pre-search look with both
        // buttons enabled.
        go_card.SetActive(false);
        label_error.enabled = false;
        label_hint.enabled = true;
        bfi_invite.EnableButton(true);
        bfi_search.EnableButton(true);
    }
    static public void Active()
    {
        if (self == null)
        {
            GameObject go;
            go = GameAssetLoad.LoadUI("PopPanelAddFriend", false);
        }
        // The line below reads self, so the load must leave it set; self is only assigned in
        // Awake.
        self.gameObject.SetActive(true);
    }
}
