/*
 * Displays one friend's row: avatar, member level, name, last login and VIP icons. Set fills the
 * row and registers it in a static table keyed by user id. OnActivate tracks the current and
 * previously selected ids. Static Delete sends the delete request, destroys the row, drops it from
 * the table and from FriendInfo.list, then checks another row's checkbox. Initial destroys every
 * registered row and resets the selection ids to 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
[AddComponentMenu("Fantashooting/UI/Component/FriendInfo")]
public class ComponentFriendInfo : MonoBehaviour
{
	/// <summary>
	/// Shared by all rows, mapping user id to row; Set adds entries, Delete and Initial remove
	/// them.
	/// </summary>
	[NonSerialized]
	public static Hashtable table = new Hashtable();

	public UISprite spriteCharacter;

	public UISprite spriteVIPBox;

	public UISprite[] spriteVIP = new UISprite[3];

	public UILabel labelMemberLv;

	public UILabel labelName;

	public UILabel labelLogin;

	public UILabel labelBtn;

	private int mUID;

	private FriendInfo mInfo;

	/// <summary>
	/// Updated only by OnActivate(true); both reset to 0 by Initial.
	/// </summary>
	[NonSerialized]
	private static int currentID;

	[NonSerialized]
	private static int preID;

	public virtual void Awake()
	{
		labelBtn.text = MyTips.GetTip(3053);
	}

	public virtual void OnDestroy()
	{
		// Each array slot is nulled before the array reference itself is dropped.
		spriteCharacter = null;
		int i = 0;
		UISprite[] array = spriteVIP;
		for (int length = array.Length; i < length; i++) array[i] = null;
		spriteVIP = null;
		spriteVIPBox = null;
	}

	public virtual void Set(int uID, FriendInfo info, Transform cbRoot)
	{
		mUID = uID;
		mInfo = info;
		// Concatenating with the empty string turns the integer level into text.
		labelMemberLv.text = string.Empty + info.memberLv;
		labelName.text = info.name;
		FSTool.SetCharacterAvatar(info.characterID, spriteCharacter);
		FSTool.SetLastLogin(labelLogin, info.login);
		spriteVIPBox.enabled = info.vip.IsVIP();
		info.vip.SetVIPIcon("CreasS_", spriteVIP[0], spriteVIP[1], spriteVIP[2]);
		// Any of the three sprites still disabled after SetVIPIcon is re-enabled as a placeholder
		// tinted by FetchColor(114, 74, 43); enabled ones get white so their own colours show.
		for (int i = 0; i < spriteVIP.Length; i++)
		{
			if (!spriteVIP[i].enabled)
			{
				spriteVIP[i].enabled = true;
				spriteVIP[i].spriteName = "menu_066";
				spriteVIP[i].color = Utility.FetchColor(114, 74, 43);
			}
			else
			{
				spriteVIP[i].color = Color.white;
			}
		}
		// A later Set with the same uID replaces this entry.
		table[uID] = this;
	}

	public virtual void OnClickDetail(GameObject go)
	{
		PopPanelProfile.Active();
		PopPanelProfile.self.UpdateFriendProfile(mInfo);
	}

	public virtual void OnActivate(bool isActive)
	{
		if (isActive)
		{
			// OnActivate(false) changes nothing; preID lets Delete reselect the earlier row after
			// removing the current one.
			preID = currentID;
			currentID = mUID;
		}
	}

	public virtual int GetID()
	{
		return mUID;
	}

	public virtual void KillSelf()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public static void Delete(int id)
	{
		// The server request goes out before the table lookup, so it is sent even when no row
		// exists for id.
		var data = new Hashtable();
		data.Add("friend_id", new int[1]
		{
			id
		});
		data.Add("mess_type", 2);
		var request = new Hashtable();
		request.Add("token", MemberProfile.token);
		request.Add("data", data);
		ServerCommunicate.CreateCommunicate("DeleteFriend", ServerCommunicate.URL.AskFriend, request, OnReceiveDeleteFriend);
		// A missing key makes the Hashtable indexer return null, which takes the warning path.
		var componentFriendInfo = table[id] as ComponentFriendInfo;
		if (componentFriendInfo == null)
		{
			Debug.LogWarning("*ComponentFriendInfo warning - Delete no id : " + id);
			return;
		}
		componentFriendInfo.KillSelf();
		table.Remove(id);
        FriendInfo.list.Remove(id);

		// The preID row is reselected if it still exists; if preID was the deleted id, its entry
		// is already gone, so the first enumerated entry is used.
		componentFriendInfo = table[preID] as ComponentFriendInfo;
		if (componentFriendInfo == null)
		{
			var iter = table.GetEnumerator();
			while (iter.MoveNext())
			{
				var entry = (DictionaryEntry)iter.Current;
				componentFriendInfo = entry.Value as ComponentFriendInfo;
				break;
			}
		}
		if (componentFriendInfo != null)
		{
			var uIToggle = (UICheckbox)componentFriendInfo.GetComponent(typeof(UICheckbox));
			if (uIToggle != null)
				uIToggle.isChecked = true;
			
		}
		else
		{
			Debug.Log("no pre select");
		}
	}

	public static void Initial()
	{
		// The table is cleared only after enumeration ends, since changing a Hashtable during
		// enumeration invalidates the enumerator.
		var iter = table.GetEnumerator();
		while (iter.MoveNext())
		{
			var entry = (DictionaryEntry)iter.Current;
			var componentFriendInfo = entry.Value as ComponentFriendInfo;
			if (componentFriendInfo != null)
				componentFriendInfo.KillSelf();
		}
		table.Clear();
		currentID = 0;
		preID = 0;
	}

	public static void OnReceiveDeleteFriend(string data)
	{
	}

	public virtual void Main()
	{
	}
}
