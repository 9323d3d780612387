/*
 * Reward inbox panel. It builds ComponentRewardInfo rows from the reward list JSON in ReceiveData.
 * A fresh list is taken once through the isReceived flag, which also clears the ids already
 * claimed. Rows are created only when more are needed, matched to entries by index, and rows for
 * claimed ids are hidden. Each row reports its own removal to OnComDestroy, which asks the server
 * for the award and records the id. Opening the panel also hides the lobby sign and clears event
 * mark 2.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


[Serializable]
public class PopPanelReward : BasePopPanel
{
	// Public
	public UITable uiTable;
	public UILabel labelNotice;
	public UILabel labelBtnDaily;
	public UILabel label_btn_redeem;
	public UILabel label_btn_Daily2;
	public GameObject go_one;
	public GameObject go_two;
	
	[NonSerialized]
	public static PopPanelReward self = null;
	[NonSerialized]
	private static List<int> deleteID = new List<int>();
	
	// Private
	private bool needAsk = true;
	/// <summary>
	/// Pending list data; set to null after each fill, so rows are rebuilt only from new data.
	/// </summary>
	private LitJson.JsonData json;
	
	
	public override void Awake()
	{
		base.Awake();
		
		self = this;
		
		labelSub.text = MyTips.GetTip( 4001 );
		labelNotice.text = MyTips.GetTip( 4033 );
		labelBtnDaily.text = MyTips.GetTip( 19 );
		label_btn_redeem.text = MyTips.GetTip( 44 );
		label_btn_Daily2.text = MyTips.GetTip( 19 );
		json = ReceiveData.rewardList.json;
		
		// Exactly one of the two layouts is active, chosen by open_redeem.
		go_one.SetActive(!GameConst.open_redeem);
		go_two.SetActive(GameConst.open_redeem);
		
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		SetAward();
	}
	
	public virtual void SetAward()
	{
		// Fresh data: drop old claims, take the new list, clear the flag so it is not taken twice.
		if ( ReceiveData.rewardList.isReceived ) {
		
			deleteID.Clear();
			json = ReceiveData.rewardList.json;
			ReceiveData.rewardList.isReceived = false;
			
		}
		
		
		if ( json != null ) SplitJsonReward();
		
		// hide sign
		UILobbyButtonNew.ShowAward(false);
		
		// Removes event mark 2 and saves only when it was present.
		if ( CacheData.eventUpdate.Contains( 2 ) ) {
			CacheData.eventUpdate.Remove(2);
			GameSaveLoad.SaveEventUpdate();
		}
		
	}
	
	public virtual void SplitJsonReward()
	{
		// Any result other than "1" leaves the rows as they are and just drops the data.
		if( json["result"].ToString() == "1" )
		{
			ComponentRewardInfo data = null;
			
			// No id list means nothing to show, so the empty notice appears.
			if( (json["data"] as IDictionary).Contains( "id" ) )
			{
				// 檢查已建立的component數量，是否符合需要顯示的數量
				int needNewCount = json["data"]["id"].Count - ComponentRewardInfo.list.Count;
				
				// Tops up rows to the entry count: 5 ids and 3 rows loads 2 more under the table.
				if( needNewCount>0 )
				{
					Transform trans = uiTable.transform;
					for( int i=0; i<needNewCount; i++ )
					{
						data = (ComponentRewardInfo)GameAssetLoad.LoadUI("ComReward", false).GetComponent(typeof(ComponentRewardInfo));
						Transform t = data.transform;
		
						t.parent = trans;
						t.localScale = Vector3.one;
						t.localPosition = Vector3.zero;
						
						// Tells the row which object and method to notify when it is removed.
						data.delReceiver = gameObject;
						data.delFunctionName = "OnComDestroy";
					}
					
				} else if(needNewCount<0) {
					Debug.LogWarning("*SplitJsonReward warning : why data Count < com Count ?");
				}
				
				// 填入所有com的內容
				for( int i=0; i<json["data"]["id"].Count; i++ )
				{
					int uID = int.Parse(json["data"]["id"][i].ToString() );
					
					// Entry i always drives ComponentRewardInfo.list[i]; claimed ids are hidden
					// rather than refilled.
					if ( deleteID.Contains( uID ) ) {
						ComponentRewardInfo.list[i].gameObject.SetActive(false);
					} else {
						ComponentRewardInfo.list[i].Set(uID,
														int.Parse(json["data"]["award_f_id"][i].ToString()), 
														int.Parse(json["data"]["type"][i].ToString()) );
					}
				}
				
				// 更新排序
				uiTable.repositionNow = true;
				
				labelNotice.enabled = false;
			}
			else
			{
				labelNotice.enabled = true;
			}
		}
		
		// Cleared even when the result failed.
		json = null;
	}

	public virtual void OnComDestroy(int uID, int count)
	{
		// send server
		Hashtable data = new Hashtable();
		Hashtable dataItem = new Hashtable();
		
		data.Add("token", 	MemberProfile.token);
		dataItem.Add("member_award_id", 	uID);
		
		data.Add("data", dataItem);
		
		ServerCommunicate.CreateCommunicate("GetAward", ServerCommunicate.URL.GetAward, data, OnReceiveGetReward);
		
		// 排序
		if ( count == 0 ) {
			labelNotice.enabled = true;
		} else {
			uiTable.repositionNow = true;
		}
		
		// Remembered so this row stays hidden if the list is filled again before a fresh one
		// arrives.
		deleteID.Add(uID);
	}
	
	public virtual void OnReceiveGetReward(string data)
	{
		
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		
		// Rows go away with the panel, so the static list is emptied to match.
		ComponentRewardInfo.list.Clear();
	}


	public virtual void OnClickDaily(GameObject go)
	{
		PopPanelDailyReward.Active();
		// Opens the daily panel with no close notice target.
		PopPanelDailyReward.self.closeNoticeTarget = null;
		PopPanelDailyReward.self.closeNoticeFunctionName = string.Empty;
		
	}
	
	public virtual void OnClickRedeem(GameObject go)
	{
		PopPanelRedeem.Active();
	}
	
	
	// ------------------- Static function ---------------------
	
	public static void Active()
	{
		if(self == null) GameAssetLoad.LoadUI("PopPanelReward", false);
		self.gameObject.SetActive(true);
	}
	
}
