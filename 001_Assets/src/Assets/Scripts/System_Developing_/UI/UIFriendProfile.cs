/*
 * Shows one friend's profile: level, name, character level, stage progress, kill counts, last
 * login and avatar. EditorSet binds the labels from child names and routes the Delete button to
 * goContentFriend. Awake publishes the instance through the static self, and Set fills every label
 * from a FriendInfo.
 */
using UnityEngine;

[System.Serializable]
public class UIFriendProfile : MonoBehaviour
{
	public UILabel	labelMemberLv;
	public UILabel	labelNickName;
	public UILabel	labelCharacterLv;
	public UILabel	labelProgress;
	public UILabel	labelLastLogin;
	public UILabel	labelBossKill;
	public UILabel	labelTotalKill;
	public UILabel	labelBtnDelete;
	public UISprite	spriteIcon;
	[System.NonSerialized]
	public static UIFriendProfile	self;

	public void EditorSet( GameObject goContentFriend)
	{
		Transform t0	= transform;
		Transform rt;
		foreach ( Transform t in t0)
		{
			rt		= null;
			string tname	= t.name;
			if ( tname == "Delete Button")
			{
				// The click message goes to goContentFriend, not to this object, so OnFriendDelete
				// must exist there.
				ColdNGUITool.AddUIButtonMessage( true, t.gameObject, goContentFriend, "OnFriendDelete");
				ColdNGUITool.AddNGUIButtonSound( t.gameObject, "click", UIButtonSound.Trigger.OnPress);
				foreach ( Transform tb in t)
				{
					rt		= tb;
					string bname	= rt.name;
					if ( bname == "delete")
					{
						labelBtnDelete	= rt.GetComponent<UILabel>();
					}
				}
			}
			else if ( tname == "Friend Info List")
			{
				foreach ( Transform tb in t)
				{
					rt		= tb;
					string bname	= rt.name;
					if ( bname == "0progress")
					{
						labelProgress	= rt.GetComponent<UILabel>();
					}
					else if ( bname == "1login")
					{
						labelLastLogin	= rt.GetComponent<UILabel>();
					}
					else if ( bname == "2Bosskill")
					{
						labelBossKill	= rt.GetComponent<UILabel>();
					}
					else if ( bname == "3totalkill")
					{
						labelTotalKill	= rt.GetComponent<UILabel>();
					}
				}
			}
			else if ( tname == "Player Name")
			{
				labelNickName	= t.GetComponent<UILabel>();
			}
			else if ( tname == "Player Rank")
			{
				foreach ( Transform tb in t)
				{
					rt		= tb;
					string bname	= rt.name;
					if ( bname == "playerrank")
					{
						labelMemberLv	= rt.GetComponent<UILabel>();
					}
				}
			}
			else if ( tname == "Role info 01")
			{
				foreach ( Transform tb in t)
				{
					rt		= tb;
					string bname	= rt.name;
					if ( bname == "iconrole")
					{
						spriteIcon		= rt.GetComponent<UISprite>();
					}
					else if ( bname == "weaponLV")
					{
						labelCharacterLv	= rt.GetComponent<UILabel>();
					}
				}
			}
		}
	}
	
	public void Awake()
	{
		self	= this;
	}
	
	public void Set( FriendInfo info)
	{
		labelNickName.text	= info.name;
		labelMemberLv.text	= string.Empty + info.memberLv;
		// Shows only the first entry of abilityLv, and throws if that array is empty.
		labelCharacterLv.text	= string.Empty + info.abilityLv[0];
		// The stage index is shown one-based; index 0 displays as 1.
		labelProgress.text	= ColdText.Combine( MyTips.GetTip(3007), TableStageSetting.GetIndex( info.lastStage)+1);
		labelBossKill.text	= ColdText.Combine( MyTips.GetTip(3006), info.bossKill);
		labelTotalKill.text	= ColdText.Combine( MyTips.GetTip(3009), info.totalKill);
		SetLoginText( info.login);
		FSTool.SetCharacterAvatar( info.characterID, spriteIcon);
	}

	public void SetLoginText( string login)
	{
		string loginstr	= string.Empty;
		// The text "false", in any letter case, is shown as 0 followed by tip 3032.
		if ( login.ToLower().Equals( "false"))
		{
			loginstr	= "0" + MyTips.GetTip( 3032);
		}
		else
		{
			// Convert.ToDateTime parses with the current culture and throws on text it cannot
			// read.
			var ts	= System.DateTime.Now.Subtract( System.Convert.ToDateTime( login) );
			// Whole days are shown when at least one day has passed, otherwise hours; 30 hours
			// gives "1" plus tip 3031, and 5 hours gives "5" plus tip 3032.
			if ( ts.Days > 0)
				loginstr		+= ts.Days + MyTips.GetTip( 3031);
			else
				loginstr		+= ts.Hours + MyTips.GetTip( 3032);
		}
		labelLastLogin.text	= ColdText.Combine( MyTips.GetTip( 3008), loginstr);
	}
}
