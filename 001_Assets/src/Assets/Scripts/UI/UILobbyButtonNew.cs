/*
 * Toggles five lobby indicator objects. The static flags keep their state across instances: Awake
 * applies them to a new instance, and each Show method stores its flag and updates the singleton's
 * object.
 */
using UnityEngine;

[System.Serializable]
public class UILobbyButtonNew : MonoBehaviour
{
	public GameObject	goPrepare;
	public GameObject	goMission;
	public GameObject	goFriend;
	public GameObject	goAward;
	public GameObject	goAnnouncement;
	[System.NonSerialized]
	public static bool	isPrepare;
	[System.NonSerialized]
	public static bool	isMission;
	[System.NonSerialized]
	public static bool	isFriend;
	[System.NonSerialized]
	public static bool	isAward;
	[System.NonSerialized]
	public static bool	isAnnouncement;
	[System.NonSerialized]
	public static			UILobbyButtonNew	singleton;

	public void Awake()
	{
		singleton	= this;
		goPrepare.SetActive( isPrepare);
		goMission.SetActive( isMission);
		goFriend.SetActive( isFriend);
		goAward.SetActive( isAward);
		goAnnouncement.SetActive( isAnnouncement);
	}

	/// <summary>
	/// Throws a null reference exception if called before any instance's Awake has set singleton.
	/// </summary>
	public static void ShowPrepare( bool show)
	{
		isPrepare	= show;
		singleton.goPrepare.SetActive( show);
	}

	public static void ShowMission( bool show)
	{
		isMission	= show;
		singleton.goMission.SetActive( show);
	}

	public static void ShowFriend( bool show)
	{
		isFriend	= show;
		singleton.goFriend.SetActive( show);
	}

	public static void ShowAward( bool show)
	{
		isAward	= show;
		singleton.goAward.SetActive( show);
	}

	public static void ShowAnnouncement( bool show)
	{
		isAnnouncement	= show;
		singleton.goAnnouncement.SetActive( show);
	}
}
