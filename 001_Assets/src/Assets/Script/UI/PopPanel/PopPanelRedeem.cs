/*
 * Popup for entering and sending a gift code. Send posts the code with the member token and shows
 * a wait overlay. A reply with result "1" confirms the code, requests the award list and an event
 * update, and clears the input. The overlay is then hidden when the event update reply arrives,
 * which also refreshes the reward panel. Any other result hides the overlay at once and maps known
 * error codes to tips.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class PopPanelRedeem : BasePopPanel
{
	// Public
	public UILabel label_redeem_title = null;
	public UILabel label_btn_send = null;
	public UILabel label_btn_cancel = null;
	public UIInput inputRedeem = null;
	[NonSerialized]
	public static PopPanelRedeem self = null;
	
	// Private
	private UITweener[] twsEnable = null;
	
	public override void Awake()
	{
		base.Awake();
		
		self = this;
		
		labelSub.text = MyTips.GetTip( 44 );
		label_btn_send.text = MyTips.GetTip( 43 );
		label_btn_cancel.text = MyTips.GetTip( 3025 );
		label_redeem_title.text = MyTips.GetTip( 45 );
		inputRedeem.defaultText = MyTips.GetTip( 38 );
	}
	
	public override void OnEnable()
	{
		base.OnEnable();

		// The first enable only caches; later enables reset and replay each tween.
		if (twsEnable == null) twsEnable = gameObject.GetComponents<UITweener>();
		else {
			for (int i = 0; i < twsEnable.Length; i++) {
				twsEnable[i].Reset();
				twsEnable[i].Play(true);
			}
		}
		
		// Clears the input on every showing, so an old code is never resent.
		inputRedeem.text = "";
	}
	
	public virtual void OnClickSend(GameObject go)
	{
		Hashtable pack 		= new Hashtable();
		Hashtable packItem 	= new Hashtable();
		
		pack.Add("token", 			MemberProfile.token);
		
		packItem.Add("giftcode", 		inputRedeem.text);
		
		pack.Add("data", packItem);
		
		ServerCommunicate.CreateCommunicate("Redeem", ServerCommunicate.URL.Redeem, pack, OnReceiveRedeem);
		// The overlay stays until a reply handler hides it.
		ManagerWaitReceive.Show(transform, "Camera", "WaitReceive", WaitReceiveLayerOption.assign);
	}
	
	public virtual void OnReceiveRedeem(string result)
	{
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(result);
		
		if (json["result"].ToString() == "1") {
			
			PopPanelAlertMessage.ActiveConfirm(String.Empty, MyTips.GetTip(40), MyTips.GetTip(10001), null);
			
			Hashtable pack = new Hashtable();
			pack.Add("token", MemberProfile.token);
			// 拿獎品
			ServerCommunicate.CreateCommunicate("MemberAwardList", ServerCommunicate.URL.AwardList, pack, false, ManagerReceive.OnReceiveMemberReward);
			// OnReceiveEventUpdate, the second handler, hides the overlay opened by OnClickSend.
			ServerCommunicate.CreateCommunicate("EventUpdate", ServerCommunicate.URL.EventUpdate, pack, ManagerReceive.OnReceiveEventUpdate, OnReceiveEventUpdate);
			
			inputRedeem.text = "";
			
		} else {
			ManagerWaitReceive.Hide("Camera");
			
			// An unmatched code leaves this empty, so the alert shows no text.
			string tip = String.Empty;
			string result2 = json["code"].ToString();
			
			if (result2=="1006") tip = MyTips.GetTip( 41 );
			if (result2=="1067") tip = MyTips.GetTip( 39 );
			if (result2=="1068") tip = MyTips.GetTip( 42 );
			
			PopPanelAlertMessage.ActiveConfirm(String.Empty, tip, MyTips.GetTip(10001), null);
		}
	}
	
	public virtual void OnReceiveEventUpdate(string result)
	{
		ManagerWaitReceive.Hide("Camera");
		
		// Refreshes the reward list; PopPanelReward.self must already exist here.
		PopPanelReward.self.SetAward();
	}
	
	
	// ------- Static --------
	public static void Active()
	{
		if(self==null) GameAssetLoad.LoadUI("PopPanelRedeem", false);
		self.gameObject.SetActive(true);
	}
	
}
