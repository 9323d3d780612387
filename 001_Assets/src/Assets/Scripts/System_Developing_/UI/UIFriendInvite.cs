/*
 * Runs a friend-invite panel: the player types a nickname, searches for it, sees the matching
 * player and sends an invite. OnClickSearch first rejects names that are already friends or that
 * equal the player's own name, and shows a tip for each. Otherwise it posts a SearchFriend
 * request, and OnReceiveSearchFriend fills the search block and stores the found member id in
 * f_id. OnClickInvite then sends that stored id, so an invite depends on an earlier search.
 * EditorSet binds the fields and button messages from child objects by name.
 */
using UnityEngine;
using System.Collections;
using LitJson;

[System.Serializable]
public class UIFriendInvite : MonoBehaviour
{
	public UILabel	labelWarning;
	public UILabel	labelLv;
	public UILabel	labelName;
	public UILabel	labelLogin;
	public UISprite	spriteIcon;
	public UILabel	labelBtnSearch;
	public UILabel	labelBtnInvite;
	public UIInput	inputName;
	public UIButtonFunctionalIntegrate	bfiInvite;
	public UIButtonFunctionalIntegrate	bfiSearch;
	public GameObject goSearchInfo;
	/// <summary>
	/// Member id taken from the last search reply that carried data; OnClickInvite sends it as the
	/// only entry of friend_id.
	/// </summary>
	private int	f_id;

	public void Awake()
	{
		inputName.defaultText	= MyTips.GetTip(3035);
		FSTool.EnableButton( bfiInvite);
		labelWarning.text	= string.Empty;
		labelBtnInvite.text	= MyTips.GetTip(3005);
		labelBtnSearch.text	= MyTips.GetTip(3048);
	}

	public void OnDisable()
	{
		labelWarning.text	= string.Empty;
	}

	public void OnClickSearch( GameObject go)
	{
		FSTool.EnableButton( bfiInvite);
		// The already-a-friend check runs before the own-name check, so a name matching both shows
		// tip 3028.
		if ( null != FriendInfo.GetFriend( inputName.text))
		{
			goSearchInfo.SetActive( false);
			labelWarning.text	= MyTips.GetTip(3028);
		}
		else if ( inputName.text.Equals( MemberProfile.name))
		{
			goSearchInfo.SetActive( false);
			labelWarning.text	= MyTips.GetTip(3036);
		}
		else
		{
			// The request body is {token, data:{nick_name}}, and the reply goes to
			// OnReceiveSearchFriend.
			Hashtable request = new Hashtable();
			Hashtable data = new Hashtable();
			data.Add("nick_name", inputName.text);
			request.Add("token", MemberProfile.token);
			request.Add("data", data);
			ServerCommunicate.CreateCommunicate("SearchFriend", ServerCommunicate.URL.SearchFriend, request , new ServerCommunicate.OnReceive[]{ OnReceiveSearchFriend} );
			// The input is cleared only after its text has been copied into the request.
			inputName.text	= string.Empty;
			// The search button's state is set here, and OnReceiveSearchFriend resets it with the
			// true flag when the reply arrives.
			FSTool.EnableButton( bfiSearch);
		}
	}

	public void OnReceiveSearchFriend( string data)
	{
		var _bean	= JsonMapper.ToObject<JsonData>( data);
		// The result is compared as the string "1", so a numeric 1 and a string "1" both count as
		// success.
		if ( _bean["result"].ToString() == "1")
		{
			if ( _bean["data"].Count > 0)
			{
				// int.Parse throws if m_id is not an integer string, and the later labels would
				// then stay unset.
				f_id	= int.Parse( _bean["data"]["m_id"].ToString());
				labelLv.text		= _bean["data"]["master_level"].ToString();
				labelLogin.text		= _bean["data"]["last_login"].ToString();
				labelName.text		= _bean["data"]["nick_name"].ToString();
				var role_f_id		= int.Parse( _bean["data"]["role_f_id"].ToString());
				FSTool.SetCharacterAvatar( role_f_id, spriteIcon);
			}
			FSTool.EnableButton( bfiInvite, null, true);
			goSearchInfo.SetActive( true);
			labelWarning.text	= string.Empty;
		}
		else
		{
			goSearchInfo.SetActive( false);
			labelWarning.text	= MyTips.GetTip( 3026);
		}
		// Runs on both the success path and the failure path, so the search button always gets its
		// state restored.
		FSTool.EnableButton( bfiSearch, null, true);
	}

	public void OnClickInvite( GameObject go)
	{
		if ( !FriendInfo.CanInviteFriend() )
		{
			// When no more invites are allowed, only a confirm popup is shown and nothing is sent.
			PopPanelAlertMessage.ActiveConfirm( MyTips.GetTip(10002), MyTips.GetTip(3044), MyTips.GetTip(10001) );
		}
		else
		{
			Hashtable request = new Hashtable();
			Hashtable data = new Hashtable();
			// friend_id is sent as a one-element array, with mess_type fixed at 1.
			data.Add("friend_id", new int[] { f_id });
			data.Add("mess_type", 1);
			request.Add("token", MemberProfile.token);
			request.Add("data", data);
			ServerCommunicate.CreateCommunicate("InviteFriend", ServerCommunicate.URL.AskFriend, request , new ServerCommunicate.OnReceive[]{ OnReceiveInviteFriend} );
			goSearchInfo.SetActive( false);
			FSTool.EnableButton( bfiInvite);
		}
	}

	public void OnReceiveInviteFriend( string data)
	{
		JsonData	bean	= JsonMapper.ToObject<JsonData>( data);
		if ( bean["result"].ToString() == "1")
			labelWarning.text	= MyTips.GetTip(3027);
		else
		{
			// On failure only code "1039" changes the warning label; any other code leaves the
			// label as it was.
			string code	= bean["code"].ToString();
			if ( code == "1039")
				labelWarning.text	= MyTips.GetTip(3043);
		}
	}

	/// <summary>
	/// Walks only direct children and one level below, matching exact names such as "Serch Block".
	/// Children with other names are ignored, and the fields they would set keep their current
	/// values.
	/// </summary>
	public void EditorSet()
	{
		Transform t0	= transform;
		Transform inputTrans;
		foreach ( Transform t in t0)
		{
			string tname	= t.name;
			if ( tname == "Input")
			{
				inputName	= t.GetComponent<UIInput>();
			}
			else if ( tname == "InviteButton")
			{
				ColdNGUITool.AddUIButtonMessage( true, t.gameObject, gameObject, "OnClickInvite");
				bfiInvite	= ColdNGUITool.AddUIButtonFunctionalIntegrate( t.gameObject);
				ColdNGUITool.AddNGUIButtonSound( t.gameObject, "click", UIButtonSound.Trigger.OnPress);
				foreach ( Transform tb in t)
				{
					inputTrans	= tb;
					string bname	= inputTrans.name;
					if ( bname == "Invite")
						labelBtnInvite	= inputTrans.GetComponent<UILabel>();
				}
			}
			else if ( tname == "notice0")
			{
				labelWarning	= t.GetComponent<UILabel>();
			}
			else if ( tname == "Serch Block")
			{
				goSearchInfo	= t.gameObject;
				// The search block starts hidden until a search succeeds.
				goSearchInfo.SetActive( false);
				foreach ( Transform tb in t)
				{
					inputTrans	= tb;
					string bname	= inputTrans.name;
					if ( bname == "iconrole")
						spriteIcon	= inputTrans.GetComponent<UISprite>();
					else if ( bname == "login")
						labelLogin	= inputTrans.GetComponent<UILabel>();
					else if ( bname == "Player Name")
						labelName	= inputTrans.GetComponent<UILabel>();
					else if ( bname == "Player Rank")
						labelLv	= inputTrans.GetComponent<UILabel>();
				}
			}
			else if ( tname == "Serch Button")
			{
				ColdNGUITool.AddUIButtonMessage( true, t.gameObject, gameObject, "OnClickSearch");
				bfiSearch	= ColdNGUITool.AddUIButtonFunctionalIntegrate( t.gameObject);
				ColdNGUITool.AddNGUIButtonSound( t.gameObject, "click", UIButtonSound.Trigger.OnPress);
				foreach ( Transform tb in t)
				{
					inputTrans	= tb;
					string bname	= inputTrans.name;
					if ( bname == "Serch")
						labelBtnSearch	= inputTrans.GetComponent<UILabel>();
				}
			}
		}
	}
}
