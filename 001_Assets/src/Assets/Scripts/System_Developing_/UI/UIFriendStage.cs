/*
 * Places friend markers on the stage map. Update runs once and then disables itself: it clears
 * every cached marker, adds each friend to the marker of their lastStage, and creates and caches a
 * marker under that stage's parentFriendIcon the first time a stage is met. PlayTween lets other
 * code animate the marker of one stage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UIFriendStage : MonoBehaviour
{
	/// <summary>
	/// Maps a stage id to its ComponentStageFriends marker, and persists across refreshes.
	/// </summary>
	private Hashtable	listComFriend;
	[System.NonSerialized]
	public static UIFriendStage	self;

	public UIFriendStage()
	{
		listComFriend	= new Hashtable();
	}

	public void Awake()
	{
		self	= this;
	}

	public void Update()
	{
		foreach ( DictionaryEntry kvp in listComFriend)
		{
			ComponentStageFriends cs	= kvp.Value as ComponentStageFriends;
			cs.Clear();
		}
		foreach ( DictionaryEntry kvp in FriendInfo.list)
		{
			FriendInfo info	= kvp.Value as FriendInfo;

			// Friends whose last stage is beyond maxStage get no marker.
			if ( info.lastStage > GameConst.maxStage)
				continue;

			ComponentStageFriends cs	= listComFriend[ info.lastStage] as ComponentStageFriends;
			if ( null == cs)
			{
				GameObject go	= GameAssetLoad.LoadUI( "ComponentStageFriends");
				Transform t	= go.transform;
				ComponentStageInfo nfo	= ComponentStageInfo.table[ info.lastStage] as ComponentStageInfo;
				t.parent	= nfo.parentFriendIcon;
				t.localScale	= Vector3.one;
				// The marker starts at its TweenPosition's from point so that a forward tween
				// animates it into place.
				t.localPosition		= (go.GetComponent( typeof( TweenPosition)) as TweenPosition).from;
				cs	= go.GetComponent<ComponentStageFriends>();
				listComFriend[ info.lastStage]	= cs;
				// A new marker on the currently active stage plays its tweens forward at once.
				if ( info.lastStage == ComponentStageInfo.activeID)
				{
					UITweener[] tweens	= go.GetComponentsInChildren<UITweener>();
					foreach ( UITweener tween in tweens)
					{
						tween.Play( true);
					}
				}
			}
			cs.Add( info.characterID, info.name);
		}
		foreach ( DictionaryEntry kvp in listComFriend)
		{
			ComponentStageFriends cs	= kvp.Value as ComponentStageFriends;
			cs.SelectShow();
		}
		// Setting enabled back to true triggers one more rebuild.
		enabled	= false;
	}

	public static void PlayTween( int stageID, bool forward)
	{
		// Does nothing before any instance has run Awake.
		if ( null == self)
			return;
		// The Hashtable indexer returns null for a missing stage, so a stage without a marker is
		// skipped.
		ComponentStageFriends cs	= self.listComFriend[ stageID] as ComponentStageFriends;
		if ( null != cs)
		{
			UITweener[] tweens	= cs.gameObject.GetComponentsInChildren<UITweener>( true);
			foreach ( UITweener tween in tweens)
			{
				tween.Play( forward);
			}
		}
	}

}
