/*
 * Runs a three-tab friend popup: the friend list, incoming requests and mail. Awake registers the
 * instance in the static self, sets label texts, binds the three checkboxes to the tab handlers
 * and loads the last request and mail ids already seen. Start then shows the list tab. Opening a
 * request or mail tab calls SplitMsgJson, which takes a pending message response from ReceiveData,
 * builds one row per message and turns on the "new" markers when a higher id shows up. The send
 * and ask buttons gather eligible friend ids, post them to the server and record them in CacheData
 * when the reply succeeds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

[System.Serializable]
public class PopPanelFriend : BasePopPanel
{
	public UILabel labelTagList;
	public UILabel labelTagReq;
	public UILabel labelTagMail;
	
	public UILabel labelFriendCount;
	
	public UILabel labelBtnRequire;
	public UILabel labelBtnSend;
	public UILabel labelBtnAdd;
	public UILabel labelNoHint;

	public UISprite sprite_tagbase_list;
	public UISprite sprite_tagbase_req;
	public UISprite sprite_tagbase_mail;
	
	public UISprite sprite_tagnew_list;
	public UISprite sprite_tagnew_req;
	public UISprite sprite_tagnew_mail;
	
	public UIButtonFunctionalIntegrate biSend;
	public UIButtonFunctionalIntegrate biRequire;
	
	public UICheckbox[] cbs;
	
	public UIDraggablePanel draggablePanel;
	
	public UITable tableList;
	
	public UITable tableReq;
	public UITable tableMail;
	
	public GameObject go_list;
	public GameObject[] go_new;
	
	/// <summary>
	/// Friend cap for the player's level. The count label shows it and CanInviteFriend checks
	/// against it.
	/// </summary>
	private int maxFriend;
	
	/// <summary>
	/// Friend ids for the send request in flight. Only the success branch of the matching receive
	/// handler empties them.
	/// </summary>
	private List<int> tmpSend;
	private List<int> tmpAsk;
	
	private Transform transWait;
	
	/// <summary>
	/// Highest request and mail message ids seen, -1 until Awake loads the saved values.
	/// SplitMsgJson compares new ids against these.
	/// </summary>
	private int last_friend_invite;
	private int last_friend_msg;
	
	[System.NonSerialized]
	private static List<int> msgDeleteID = new List<int>();
	
	/// <summary>
	/// Message response held between being taken from ReceiveData and being processed. SplitMsgJson
	/// sets it back to null after each pass.
	/// </summary>
	private JsonData msgJson;
	
	[System.NonSerialized]
	public static PopPanelFriend self;
	public PopPanelFriend()
	{
		tmpSend = new List<int>();
		tmpAsk = new List<int>();
		
		last_friend_invite = -1;
		last_friend_msg = -1;
	}

	public override void Awake()
	{
		base.Awake();
		
		self = this;
		ComponentFriendInfo.Initial();
		
		CacheData.resetFriendList = true;
		// Level 0 uses the initial cap. Any other level indexes one below it, so level 3 reads
		// list[2].
		maxFriend = MemberProfile.lv != 0 ? TableStageSetting.list[MemberProfile.lv -1].maxFriend : GameConst.initFriend;
		labelSub.text = MyTips.GetTip(1004);
		labelBtnRequire.text = MyTips.GetTip(3023);
		labelBtnSend.text = MyTips.GetTip(3022);
		labelBtnAdd.text = MyTips.GetTip(3021);
		labelTagList.text = MyTips.GetTip(3050);
		labelTagReq.text = MyTips.GetTip(3051);
		labelTagMail.text = MyTips.GetTip(3052);
		
		// Empty object at the origin that anchors the wait indicator shown during server calls.
		transWait = new GameObject("PopPanelFriendWaitCircle").transform;
		transWait.position = Vector3.zero;
		
		// Checkbox order is fixed: 0 is the list tab, 1 is requests and 2 is mail.
		cbs[0].onStateChange = OnChangeTagList;
		cbs[1].onStateChange = OnChangeTagReq;
		cbs[2].onStateChange = OnChangeTagMail;
		
		last_friend_invite = GameSaveLoad.LoadLastFriendInvite();
		last_friend_msg = GameSaveLoad.LoadLastFriendMsg();

	}
	public override void OnEnable()
	{
		base.OnEnable();
		// Checked again on every enable, because CacheData can change while the panel is hidden.
		biSend.EnableButton(CacheData.CanSendStrength());
        biRequire.EnableButton(CacheData.CanAskStrength());
	}
	public virtual void Start()
	{
		// Passes a non-null object, so OnClickList does not enable UIFriendStage here.
		OnClickList(gameObject);
	}
	public override void OnDestroy()
	{
		sprite_tagbase_list = null;
		sprite_tagbase_req = null;
		sprite_tagbase_mail = null;
		
		sprite_tagnew_list = null;
		sprite_tagnew_req = null;
		sprite_tagnew_mail = null;
	}
	public virtual void RemoveCacheEvent()
	{
		// Event 1 is removed from the cache only after both "new" markers have been hidden.
		if(go_new[0].activeSelf==false && go_new[1].activeSelf==false)
		{
			if(CacheData.eventUpdate.Contains(1))
			{
				CacheData.eventUpdate.Remove(1);
				GameSaveLoad.SaveEventUpdate();
			}
		}
	}
	public virtual void OnChangeTagList(bool state)
	{
		labelFriendCount.enabled = state;
		
		tableList.gameObject.SetActive(state);
		go_list.SetActive(state);
		
		sprite_tagbase_list.spriteName = (state == false ? "TagButton0" : "TagButton1");
		
		if(state == true)
		{
			// The no-hint text is cleared when friends exist and shows tip 3037 when the table is
			// empty.
			if (ComponentFriendInfo.table.Count > 0) 
			{
				draggablePanel.ResetPosition();
				labelNoHint.text = string.Empty;
			}
			else
			{
				labelNoHint.text = MyTips.GetTip(3037);
			}
		}
	}
	public virtual void OnChangeTagReq(bool state)
	{
		if(state == true)
		{
			if(go_new[0].activeSelf == true)
			{
				// Persists the highest request id found, so the next Awake starts from it.
				GameSaveLoad.SaveLastFriendInvite(last_friend_invite);
				
				go_new[0].SetActive(false);
				RemoveCacheEvent();
			}

			labelNoHint.text = MyTips.GetTip(4039);
			
		}
		tableReq.gameObject.SetActive(state);
		// SplitMsgJson returns whether the no-hint label is showing. The scroll position is reset
		// only when there is content.
		if(!SplitMsgJson()) { draggablePanel.ResetPosition(); }
		sprite_tagbase_req.spriteName = (state == false ? "TagButton0" : "TagButton1");
	}
	public virtual void OnChangeTagMail(bool state)
	{
		if(state == true)
		{

			if(go_new[1].activeSelf == true)
			{
				GameSaveLoad.SaveLastFriendMsg(last_friend_msg);
				go_new[1].SetActive(false);
				
				RemoveCacheEvent();
			}
			labelNoHint.text = MyTips.GetTip(4034);
		}
		tableMail.gameObject.SetActive(state);
		if(!SplitMsgJson()) { draggablePanel.ResetPosition(); }
		sprite_tagbase_mail.spriteName = (state == false ? "TagButton0" : "TagButton1");
	}
	public virtual void OnClickAddFriend(GameObject go)
	{
		PopPanelAddFriend.Active();
	}
	public virtual void OnClickRequire(GameObject go)
	{
		// With no friends nothing is built or sent.
		if (ComponentFriendInfo.table.Count == 0) return;
		
		Hashtable json_base = new Hashtable();
		Hashtable json_data = new Hashtable();

		int friend_id = 0;
		// Keys are parsed back to int. Friends already asked today are skipped, so they are not
		// asked twice.
		foreach (DictionaryEntry pair in ComponentFriendInfo.table)
		{
			friend_id = int.Parse(pair.Key.ToString());
			if (CacheData.askStrengthFriend.Contains(friend_id) == false) tmpAsk.Add(friend_id);
		}
		// If every friend was already asked, no request goes out and the button stays as it is.
		if (tmpAsk.Count <= 0)return; 
		
		json_data.Add("friend_id", tmpAsk.ToArray());
		// Message type 4 marks an ask request. OnClickSend uses 3 for a send.
		json_data.Add("mess_type",4);
		
		json_base.Add("token",MemberProfile.token);
		json_base.Add("data",json_data);
		
		ServerCommunicate.CreateCommunicate("AskStrength",ServerCommunicate.URL.AskFriend,json_base,OnReceiveAskStrength);
		
		// The receive handler does not re-enable this button. OnEnable and UpdateFriendCount set
		// it again from CacheData.
		FSTool.EnableButton(biRequire,null,false);
		
		ManagerWaitReceive.Show(transWait,"Camera","WaitReceive",WaitReceiveLayerOption.assign);
	}
	public virtual void OnReceiveAskStrength(string data)
	{
		ManagerWaitReceive.Hide("Camera");
		
		JsonData aJson = JsonMapper.ToObject<JsonData>(data);
		
		// Only the string "1" counts as success. Anything else shows the failure tip and leaves
		// tmpAsk filled.
		if (aJson["result"].ToString() == "1")
		{
			CacheData.SetAskStrength(tmpAsk);
			tmpAsk.Clear();
			PopPanelAlertMessage.ActiveConfirm(string.Empty,MyTips.GetTip(3040),MyTips.GetTip(10001),null);
		}else
		{
			PopPanelAlertMessage.ActiveConfirm(string.Empty,MyTips.GetTip(3042),MyTips.GetTip(10001),null);
		}
	}
	public virtual void OnClickSend(GameObject go)
	{
		if(ComponentFriendInfo.table.Count==0)return;

		Hashtable json_base = new Hashtable();
		Hashtable json_data = new Hashtable();
		
		int friend_id = 0;
		foreach (DictionaryEntry pair in ComponentFriendInfo.table)
		{
			friend_id = int.Parse(pair.Key.ToString());
			if (CacheData.sendStrengthFriend.Contains(friend_id) == false) tmpSend.Add(friend_id);
		}
		if (tmpSend.Count <= 0) return; 
		
		json_data.Add("friend_id", tmpSend.ToArray());
		json_data.Add("mess_type",3);
		
		json_base.Add("token",MemberProfile.token);
		json_base.Add("data",json_data);

		ServerCommunicate.CreateCommunicate("SendStrength",ServerCommunicate.URL.AskFriend,json_base,OnReceiveSendStrength);
		FSTool.EnableButton(biSend,null,false);
		ManagerWaitReceive.Show(transWait,"Camera","WaitReceive",WaitReceiveLayerOption.assign);
	}
	public virtual void OnReceiveSendStrength(string data)
	{
		ManagerWaitReceive.Hide("Camera");
		
		JsonData aJson = JsonMapper.ToObject<JsonData>(data);
		
		if (aJson["result"].ToString() == "1")
		{
			CacheData.SetSendStrength(tmpSend);
			tmpSend.Clear();
			PopPanelAlertMessage.ActiveConfirm(string.Empty,MyTips.GetTip(3039),MyTips.GetTip(10001),null);
		}else
		{
			PopPanelAlertMessage.ActiveConfirm(string.Empty,MyTips.GetTip(3041),MyTips.GetTip(10001),null);
		}
	}
	public virtual void OnClickList(GameObject go)
	{
		// With no friend data, the components are reset and the count refreshed. resetFriendList
		// stays set.
		if (FriendInfo.list.Count == 0)
		{
			ComponentFriendInfo.Initial();
			UpdateFriendCount();
			return;
		}
		// The list is rebuilt only when the flag is set. Awake sets it to true.
		if(CacheData.resetFriendList == false)return;
	
		if(go == null)UIFriendStage.self.enabled = true;
		
		ResetFriendInfo();
		
		CacheData.resetFriendList = false;
	}
	public virtual void ResetFriendInfo()
	{
		Transform _transTable = tableList.transform;
		Transform _transFriend;
		
		foreach (DictionaryEntry pair in FriendInfo.list)
		{
			FriendInfo info = pair.Value as FriendInfo;
			
			int friend_id = int.Parse(pair.Key.ToString());
			// An existing row for this id is reused. A new one is loaded only when none exists.
			// Its name pads the id to eight digits, so 42 becomes FriendInfo#00000042.
			ComponentFriendInfo com = ComponentFriendInfo.table[friend_id] as ComponentFriendInfo;
			if (com == null)
			{
				com = (ComponentFriendInfo)GameAssetLoad.LoadUI("ComponentFriendInfo", false).GetComponent(typeof(ComponentFriendInfo));
				_transFriend = com.transform;
				
				_transFriend.name = "FriendInfo#" + friend_id.ToString("00000000");
				_transFriend.parent = _transTable;
				_transFriend.localScale = Vector3.one;
				_transFriend.localPosition = Vector3.zero;
			}
			
			com.Set(friend_id, info, null);
		}
		UpdateFriendCount();
	}
	public virtual bool SplitMsgJson()
	{

		// A response is consumed only once. Clearing isReceived stops later tab switches from
		// building the same rows again.
		if (ReceiveData.messageList.isReceived == true)
		{
			msgDeleteID.Clear();
			msgJson = ReceiveData.messageList.json;
			ReceiveData.messageList.isReceived = false;
		}

		if (msgJson == null)
		{
			// With nothing new to parse, the hint follows whichever message table is active and
			// shows when that table has no children.
			if(tableReq.gameObject.activeSelf) labelNoHint.enabled = (tableReq.transform.childCount<=0);
			else labelNoHint.enabled = (tableMail.transform.childCount<=0);
			
			return labelNoHint.enabled;
		}else
		{
			if (msgJson["result"].ToString() == "1")
			{
				bool isNewMail = false;
				int newID_req = last_friend_invite;
				int newID_mail = last_friend_msg;
				
				IDictionary newcomming = msgJson["data"] as IDictionary;
				
				if (newcomming.Contains("result") == true)
				{
					for (int i = 0; i < msgJson["data"]["result"].Count; i++)
					{
						var mail_state = int.Parse(msgJson["data"]["result"][i].ToString());
						// Messages in state 2 or 3 get no row.
						if (mail_state == 2 || mail_state == 3) 
						{
							continue;
						}
						
						// id, result, mess_type, f_id and nick_name are parallel arrays indexed by
						// i.
						var mail_id = int.Parse(msgJson["data"]["id"][i].ToString());
						
						//如果在刪除的暫存或是已經暫存在未處理中就不再讀取
						if (msgDeleteID.Contains(mail_id) == true || ComponentFriendMessage.table.Contains(mail_id))
						{
							continue;
						}
						
						ComponentFriendMessage com = (ComponentFriendMessage)GameAssetLoad.LoadUI("ComponentFriendMessage", false).GetComponent(typeof(ComponentFriendMessage));
						var _transform = com.transform;
						
						var _type = int.Parse(msgJson["data"]["mess_type"][i].ToString());
						
						// Type 1 goes to requests and every other type goes to mail. For example,
						// if last_friend_invite is 10 and type-1 ids 12 and 15 arrive, newID_req
						// ends at 15, the request marker turns on and 15 is stored.
						if(_type==1)
						{
							if(newID_req<mail_id)newID_req=mail_id;
							_transform.parent = tableReq.transform;
						}
						else 
						{
							if(newID_mail<mail_id)newID_mail=mail_id;
							_transform.parent = tableMail.transform;
						}
						
						_transform.localScale = Vector3.one;
						_transform.localPosition = Vector3.zero;
						
						com.Set(mail_id, _type ,int.Parse(msgJson["data"]["result"][i].ToString()),
							int.Parse(msgJson["data"]["f_id"][i].ToString()),
							msgJson["data"]["nick_name"][i].ToString());
						
						isNewMail = true;
					}
					
					tableReq.repositionNow = true;
					tableMail.repositionNow = true;
					
					// The hint is hidden only when this pass created at least one row.
					labelNoHint.enabled = !isNewMail;
					if(newID_req != last_friend_invite)
					{
						go_new[0].SetActive(true);
						last_friend_invite = newID_req;
					}
					if(newID_mail != last_friend_msg)
					{
						go_new[1].SetActive(true);
						last_friend_msg = newID_mail;
					}
				}
				else
				{
					labelNoHint.enabled = true;
				}
			}
			
			// Cleared even when the result was not "1", so a failed response is not parsed again.
			msgJson = null;
			
			return labelNoHint.enabled;

		}
	}
	/// <summary>
	/// Records the id so a later parse does not rebuild the deleted message. A count of 0 shows the
	/// hint; otherwise the table of that message type is repositioned.
	/// </summary>
	public virtual void OnMessageDestroy(int msgID , int msgType, int count)
	{
		msgDeleteID.Add(msgID);
		
		if (count == 0) labelNoHint.enabled = true;
		else if (msgType == 1) tableReq.repositionNow = true;
		else tableMail.repositionNow = true;
	}
	public virtual void UpdateFriendCount()
	{
		if(ComponentFriendInfo.table.Count>0)
		{
			tableList.repositionNow = true;
			labelNoHint.enabled = false;
			
			biSend.EnableButton(CacheData.CanSendStrength());
			biRequire.EnableButton(CacheData.CanAskStrength());
		}
		else
		{
			labelNoHint.enabled = true;
			
			biSend.EnableButton(false);
			biRequire.EnableButton(false);
		}
		
		
		// Shows current against maximum, for example "7/20".
		labelFriendCount.text = ComponentFriendInfo.table.Count + "/" + maxFriend;
	}
	public virtual bool CanInviteFriend()
	{
		// Strictly less than, so reaching the cap stops further invites.
		return (ComponentFriendInfo.table.Count<maxFriend);
	}
	
	public static void Active()
	{
		// Loading the prefab is expected to run Awake, which sets self before it is activated.
		if(self == null) GameAssetLoad.LoadUI("PopPanelFriend", false);
		self.gameObject.SetActive(true);
	}
}
