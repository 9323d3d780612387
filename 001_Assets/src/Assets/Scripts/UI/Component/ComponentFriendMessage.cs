/*
 * Shows one message row in the friend panel and handles its Yes/No buttons. Set picks icon, title,
 * text and buttons from the message type (1, 3, 4; 2 is not displayed) and registers the row in a
 * static table by message id. Each click sends a server request chosen by type, detaches and hides
 * the row, removes it from the table and tells PopPanelFriend how many remain. The server reply
 * lands in OnReceiveFriendMessage, which destroys the row and, for an accepted type 1 that was not
 * rejected, fetches the friend list and re-shows the panel list.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;
using Object = UnityEngine.Object;

[Serializable]
[AddComponentMenu("Fantashooting/UI/Component/FriendMessage")]
public class ComponentFriendMessage : MonoBehaviour
{
    /// <summary>
    /// Message id to row; its Count after removal is what OnClickYes/OnClickNo pass to
    /// OnMessageDestroy.
    /// </summary>
    [NonSerialized]
    public static Hashtable table = new Hashtable();

    public UISprite spriteMessageIcon;

    public UILabel labelMessageInfo;

    public UILabel labelMessageTitle;

    public UILabel labelButtonYes;

    public UILabel labelButtonNo;

    public GameObject buttonYes;

    public GameObject buttonNo;

    [HideInInspector]
    public GameObject delReceiver;

    [HideInInspector]
    public string delFunctionName;

    private int mID;

    private int mType;

    private int mFriendID;

    private int mResult;

    /// <summary>
    /// Set by OnClickNo so the later reply does not trigger a friend-list fetch.
    /// </summary>
    private bool rejectFriend;

    /// <summary>
    /// Base strength of 5; Set adds a VIP bonus to it and fills fetch_gold for types 3 and 4.
    /// </summary>
    private int fetch_stg = 5;

    private int fetch_gold;

    public virtual void Awake()
    {
        labelButtonYes.text = MyTips.GetTip(3013);
        labelButtonNo.text = MyTips.GetTip(3020);
    }

    public virtual void Set(int id, int type, int result, int friendID, string friendName)
    {
        mID = id;
        mType = type;
        mFriendID = friendID;
        mResult = result;
        switch (type)
        {
            // Type 2 gets no icon or text, but still reaches the table registration below.
            case 2:
                Debug.Log("*ComponentFriendMessage Warning : delete friend message can't display");
                break;
            case 1:
                spriteMessageIcon.spriteName = "menu_054";
                labelMessageTitle.text = MyTips.GetTip(3018);
                labelMessageInfo.text = ColdText.Combine(MyTips.GetTip(3019), friendName);
                break;
            case 3:
            {
                spriteMessageIcon.spriteName = "menu_013";
                buttonNo.SetActive(false);
                labelMessageTitle.text = MyTips.GetTip(3011);
                // If the friend is not in FriendInfo.list, fetch_stg keeps its current value (5 by
                // default) and fetch_gold stays 0. Example: FetchTeamStg returning 3 gives
                // fetch_stg 8.
                var friendInfo = FriendInfo.list[mFriendID] as FriendInfo;
                if (friendInfo != null)
                {
                    fetch_stg = 5 + friendInfo.vip.FetchTeamStg();
                    fetch_gold = friendInfo.vip.FetchTeamGold();
                }
                // The gold variant of the text is used only when the gold bonus is positive; both
                // variants take the name and strength.
                if (fetch_gold > 0)
                    labelMessageInfo.text = ColdText.Combine(MyTips.GetTip(3055), friendName, string.Empty + fetch_stg);
                else
                    labelMessageInfo.text = ColdText.Combine(MyTips.GetTip(3012), friendName, string.Empty + fetch_stg);
                break;
            }
            case 4:
                // Result 0 and 1 show different content; result 1 uses the local player's VIP
                // bonus instead of the friend's. Other results leave the labels as they were, but
                // the No button is hidden for every type 4.
                if (mResult == 0)
                {
                    spriteMessageIcon.spriteName = "menu_045";
                    labelMessageTitle.text = MyTips.GetTip(3014);
                    labelMessageInfo.text = ColdText.Combine(MyTips.GetTip(3015), friendName);
                }
                else if (mResult == 1)
                {
                    spriteMessageIcon.spriteName = "menu_013";
                    labelMessageTitle.text = MyTips.GetTip(3011);
                    fetch_stg = 5 + VIP.FetchLocalTeamStg();
                    fetch_gold = VIP.FetchLocalTeamGold();
                    if (fetch_gold > 0)
                        labelMessageInfo.text = ColdText.Combine(MyTips.GetTip(3055), friendName, string.Empty + fetch_stg);
                    else
                        labelMessageInfo.text = ColdText.Combine(MyTips.GetTip(3012), friendName, string.Empty + fetch_stg);
                }
                buttonNo.SetActive(false);
                break;
        }
        table[mID] = this;
    }

    public virtual void OnClickYes(GameObject go)
    {
        var request = new Hashtable();
        var data = new Hashtable();
        // Types other than 1, 3 and 4, including 2, send nothing and only log.
        switch (mType)
        {
            default:
                Debug.Log("*ComponentFriendMessage warning - illegal mess_type, ID : " + mID + ", Type : " + mType);
                break;
            case 1:
                data.Add("message_id", mID);
                data.Add("friend_id", mFriendID);
                data.Add("mess_type", mType);
                // Result 1 here, while OnClickNo sends result 2 for the same message.
                data.Add("result", 1);
                request.Add("token", MemberProfile.token);
                request.Add("data", data);
                ServerCommunicate.CreateCommunicate("AgreeFriendInvite", ServerCommunicate.URL.AgreeFriend, request, OnReceiveFriendMessage);
                break;
            case 3:
                data.Add("message_id", mID);
                data.Add("mess_type", mType);
                request.Add("token", MemberProfile.token);
                request.Add("data", data);
                ServerCommunicate.CreateCommunicate("GetStrength", ServerCommunicate.URL.DoTask, request, OnReceiveFriendMessage);
                // Strength is added and PurchaseWithGold is called with the negated gold before
                // any server reply; the resource bar refreshes after each change.
                MemberProfile.AddStrength(fetch_stg);
                UIResourcesInfo.self.RefreshStrength();
                MemberProfile.PurchaseWithGold(-fetch_gold);
                UIResourcesInfo.self.RefreshGold();
                break;
            case 4:
                if (mResult == 0)
                {
                    data.Add("message_id", mID);
                    data.Add("friend_id", mFriendID);
                    data.Add("mess_type", mType);
                    data.Add("result", 1);
                    request.Add("token", MemberProfile.token);
                    request.Add("data", data);
                    ServerCommunicate.CreateCommunicate("FriendMessage", ServerCommunicate.URL.AgreeFriend, request, OnReceiveFriendMessage);
                }
                else if (mResult == 1)
                {
                    data.Add("message_id", mID);
                    data.Add("mess_type", mType);
                    request.Add("token", MemberProfile.token);
                    request.Add("data", data);
                    ServerCommunicate.CreateCommunicate("FriendMessage", ServerCommunicate.URL.DoTask, request, OnReceiveFriendMessage);
                    MemberProfile.AddStrength(fetch_stg);
                    UIResourcesInfo.self.RefreshStrength();
                    MemberProfile.PurchaseWithGold(-fetch_gold);
                    UIResourcesInfo.self.RefreshGold();
                }
                break;
        }
        // Removing from the table first makes the count passed on the number of rows left. The
        // object is only deactivated because OnReceiveFriendMessage, an instance callback,
        // destroys it later.
        transform.parent = null;
        table.Remove(mID);
        PopPanelFriend.self.OnMessageDestroy(mID, mType, table.Count);
        gameObject.SetActive(false);
    }

    public virtual void OnClickNo(GameObject go)
    {
        // No is valid only for type 1; other types log, yet the row is still removed below.
        if (mType != 1)
        {
            Debug.Log("*ComponentFriendMessage warning - illegal use [ No button ], ID : " + mID + ", Type : " + mType);
        }
        else
        {
            var request = new Hashtable();
            var data = new Hashtable();
            request.Add("token", MemberProfile.token);
            data.Add("message_id", mID);
            data.Add("friend_id", mFriendID);
            data.Add("mess_type", mType);
            data.Add("result", 2);
            request.Add("data", data);
            ServerCommunicate.CreateCommunicate("AgreeFriendInvite", ServerCommunicate.URL.AgreeFriend, request, OnReceiveFriendMessage);
        }
        transform.parent = null;
        table.Remove(mID);
        PopPanelFriend.self.OnMessageDestroy(mID, mType, table.Count);
        gameObject.SetActive(false);
        // Set after the request is issued; OnReceiveFriendMessage reads it when the reply arrives.
        rejectFriend = true;
    }

    public virtual void OnReceiveFriendMessage(string data)
    {
        var jsonData = JsonMapper.ToObject<JsonData>(data);
        // Result is compared as the string "1". The row is destroyed whatever the result.
        if (jsonData["result"].ToString() == "1")
        {
            switch (mType)
            {
                case 1:
                    if (!rejectFriend)
                    {
                        var request = new Hashtable();
                        request.Add("token", MemberProfile.token);
                        // ManagerReceive.ReceiveFriendList and this row's OnReceiveFriendList are
                        // both passed as handlers for the reply.
                        ServerCommunicate.CreateCommunicate("FriendList", ServerCommunicate.URL.FriendList, request, ManagerReceive.ReceiveFriendList, OnReceiveFriendList);
                    }
                    break;
            }
        }
        Utility.DestroyGameObject(gameObject);
    }

    public virtual void OnReceiveFriendList(string data)
    {
        var jsonData = JsonMapper.ToObject<JsonData>(data);
        // The panel may already be closed when the reply arrives; OnClickList(null) re-shows the
        // list.
        if (jsonData["result"].ToString() == "1" && PopPanelFriend.self != null)
            PopPanelFriend.self.OnClickList(null);
    }

    public virtual void Main()
    {
    }
}
