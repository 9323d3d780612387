/*
 * Lists friend messages in a popup from the server reply held by ReceiveData.messageList. Each
 * enable runs SplitJson, which takes a newly received reply and adds one ComponentFriendMessage
 * row under the UITable per entry that is not skipped. It then drops the reply, so a later enable
 * without new data adds nothing. Ids removed through OnMessageDestroy go into the static deleteID
 * list, which outlives the panel and is cleared only when a new reply arrives, while
 * ComponentFriendMessage.table is cleared on destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

[System.Serializable]
public class PopPanelMessage : BasePopPanel
{
    public UILabel labelNotice;
    
    public UITable uiTable;

    LitJson.JsonData json;

    static List<int> deleteID = new List<int>();

    public static PopPanelMessage self;

    // awake from BasePopPanel
    public override void Awake()
    {
        labelSub.text = MyTips.GetTip(3004);
        labelNotice.text = MyTips.GetTip(4034);
        base.Awake();
        self = this; // self connect

        json = ReceiveData.messageList.json;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        SplitJson();
    }

    public virtual void SplitJson()
    {
        // Clearing isReceived here means each reply is consumed only once.
        if(ReceiveData.messageList.isReceived)
        {
            deleteID.Clear();
            json = ReceiveData.messageList.json;
            ReceiveData.messageList.isReceived = false;
        }
        
        if(json == null)
            return;
        
        if(json["result"].ToString() == "1")
        {
            Transform trans = uiTable.transform;

            // The data arrays result, id, mess_type, f_id and nick_name are read in parallel by
            // index i; without a result array the notice is shown.
            if(((IDictionary)json["data"]).Contains("result"))
            {
                bool hasData = false;

                for(int i=0; i<json["data"]["result"].Count; i++)
                {
                    int resultStatus = int.Parse(json["data"]["result"][i].ToString());
                    // Entries with status 2 or 3 get no row; with result [1,2] and id [10,11],
                    // only message 10 is added.
                    if(resultStatus == 2 || resultStatus == 3)
                        continue;

                    int messID = int.Parse(json["data"]["id"][i].ToString());

                    // Ids already deleted or already present in the table are not added twice.
                    if(deleteID.Contains(messID) || ComponentFriendMessage.table.Contains(messID))
                        continue;

                    ComponentFriendMessage com = (ComponentFriendMessage)GameAssetLoad.LoadUI("ComponentFriendMessage", false).GetComponent(typeof(ComponentFriendMessage));
                    
                    Transform comTrans = com.transform;
                    comTrans.parent = trans;
                    comTrans.localScale = Vector3.one;
                    comTrans.localPosition = Vector3.zero;

                    com.Set(
                        messID,
                        int.Parse(json["data"]["mess_type"][i].ToString()),
                        int.Parse(json["data"]["result"][i].ToString()),
                        int.Parse(json["data"]["f_id"][i].ToString()),
                        json["data"]["nick_name"][i].ToString()
                    );

                    hasData = true;
                }

                uiTable.repositionNow = true;
                // The notice shows only when this pass added no row.
                labelNotice.enabled = !hasData;
            }
            else
                labelNotice.enabled = true;
        }

        json = null;
    }

    /// <summary>
    /// Recording the id keeps a later rebuild from re-adding it; when count is 0 the notice is
    /// shown, otherwise the table is laid out again.
    /// </summary>
    public virtual void OnMessageDestroy(int messID, int count)
    {
        deleteID.Add(messID);
        
        if(count == 0)
            labelNotice.enabled = true;
        else
            uiTable.repositionNow = true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ComponentFriendMessage.table.Clear();
    }

    // ========== static ========== //
    public static void Active()
    {
        if(self == null)
            GameAssetLoad.LoadUI("PopPanelMessage", false);

        self.gameObject.SetActive(true);
    }
}
