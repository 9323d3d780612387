/*
 * Shows one row of a scrollable ranking and limits how many rows stay active. Set fills the row
 * and, unless isPlayer, registers it by rank in the static currentTop while tracking minRank and
 * maxRank. currentShow holds the ranks meant to be active, up to maxOpenCount. Pressing a row
 * enables its LateUpdate, which slides that window one rank per frame as the row moves, or
 * rebuilds it through ResetVisible when too few rows are visible; once the drag ends and movement
 * stops, SetCurrentVisible resyncs active states. Scroll bar changes also go through ResetVisible,
 * and Release resets all shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
[AddComponentMenu("Fantashooting/UI/Component/Rank Info")]
public class ComponentRankInfo : MonoBehaviour
{
	public UISprite spriteCharacter;

	public UISprite[] spriteVIP = new UISprite[3];

	public UISprite spriteMedal;

	public UILabel labelName;

	public UILabel labelRank;

	public UILabel labelScore;

	/// <summary>
	/// Rows flagged isPlayer are never registered in currentTop.
	/// </summary>
	[HideInInspector]
	public bool isPlayer;

	[HideInInspector]
	public int rank;

	/// <summary>
	/// Vector3.one marks a scale not captured yet; Set records the label's scale on first use.
	/// </summary>
	private Vector3 sizeLabelName = Vector3.one;

	private Vector3 sizeLabelRank = Vector3.one;

	private int sID;

	private RankData mRankData;

	private UIPanel mPanel;

	private float lastY;

	private Transform cachedTransform;

	private bool isDragFinished;

	private bool isMoveFinished;

	/// <summary>
	/// The last pressed row; LateUpdate's window trimming never deactivates it.
	/// </summary>
	[NonSerialized]
	private static GameObject goCurrentPress;

	/// <summary>
	/// Number of visible rows counted when SetCurrentVisible seeds an empty window; LateUpdate
	/// rebuilds when fewer are visible.
	/// </summary>
	[NonSerialized]
	private static int maxShowCount;

	[NonSerialized]
	private static Hashtable currentTop = new Hashtable();

	[NonSerialized]
	private static List<int> currentShow = new List<int>();

	[NonSerialized]
	private static int maxOpenCount = 10;

	[NonSerialized]
	private static int minRank = -1;

	[NonSerialized]
	private static int maxRank = -1;

	[NonSerialized]
	private static float tmpScrollValue;

	public virtual void Awake()
	{
		// Disabled so LateUpdate runs only between OnPress(true) and the end of a drag.
		enabled = false;
		cachedTransform = transform;
	}

	public virtual void OnDestroy()
	{
		spriteCharacter.atlas = null;
		spriteCharacter = null;
		spriteMedal = null;
		mRankData = null;

		var i = 0;
		UISprite[] array = spriteVIP;
		for (int length = array.Length; i < length; i++) array[i] = null;
		spriteVIP = null;
	}

	public virtual void LateUpdate()
	{
		// Runs only while this row's y differs from the last frame; a positive deltaY moves the
		// window toward higher ranks.
		if (!Mathf.Approximately(cachedTransform.position.y, lastY))
		{
			var deltaY = cachedTransform.position.y - lastY;
			var visibleCount = 0;
			var index = 0;
			while (index < currentShow.Count)
			{
				if (currentTop.ContainsKey(currentShow[index]) && (currentTop[currentShow[index]] as ComponentRankInfo).IsVisible())
					visibleCount++;
				index++;
			}
			// With fewer visible rows than expected, the whole window is rebuilt and the pressed
			// row re-activated.
			if (visibleCount < maxShowCount)
			{
				ResetVisible(deltaY);
				goCurrentPress.SetActive(true);
			}
			else
			{
				GameObject edgeObject = null;
				var edgeRank = -1;
				if (deltaY > 0)
				{
					// Example: currentShow 5..14, deltaY > 0, rank 15 exists and 14 is visible: 15
					// is activated and added, the count 11 exceeds 10, so rank 5 is deactivated
					// (unless pressed or rank 1) and removed.
					if (currentTop.ContainsKey(currentShow[currentShow.Count - 1] + 1))
					{
						edgeRank = currentShow[currentShow.Count - 1] + 1;
						if ((currentTop[edgeRank - 1] as ComponentRankInfo).IsVisible())
						{
							(currentTop[edgeRank] as ComponentRankInfo).gameObject.SetActive(true);
							currentShow.Add(edgeRank);
							if (currentShow.Count > maxOpenCount)
							{
								edgeObject = (currentTop[currentShow[0]] as ComponentRankInfo).gameObject;
								if (edgeObject != goCurrentPress && currentShow[0] > 1)
								{
									edgeObject.SetActive(false);
								}
								currentShow.RemoveAt(0);
							}
						}
					}
				}
				else if (deltaY < 0 && currentTop.ContainsKey(currentShow[0] - 1))
				{
					// Mirror case: the new lower rank is added and sorted to the front; the last
					// rank is trimmed, but a row at rank currentTop.Count is left active.
					var prevRank = currentShow[0] - 1;
					if ((currentTop[currentShow[0]] as ComponentRankInfo).IsVisible())
					{
						(currentTop[prevRank] as ComponentRankInfo).gameObject.SetActive(true);
						currentShow.Add(prevRank);
						currentShow.Sort();
						if (currentShow.Count > maxOpenCount)
						{
							edgeRank = currentShow[currentShow.Count - 1];
							edgeObject = (currentTop[edgeRank] as ComponentRankInfo).gameObject;
							if (edgeObject != goCurrentPress && edgeRank < currentTop.Count)
							{
								edgeObject.SetActive(false);
							}
							currentShow.RemoveAt(currentShow.Count - 1);
						}
					}
				}
			}
		}
		else if (isDragFinished)
		{
			// No movement this frame after the drag ended: the second OnDragFinished call now
			// settles the list.
			isMoveFinished = true;
			OnDragFinished();
		}
		lastY = cachedTransform.position.y;
	}

	public virtual void SetName(string name)
	{
		labelName.text = name;
	}

	public virtual void Clear()
	{
		spriteMedal.enabled = false;
		labelRank.text = "-";
		labelScore.text = "----------";
	}

	public virtual void Set(RankData data, UIDraggablePanel draggablePanel)
	{
		mRankData = data;
		if (sizeLabelName.Equals(Vector3.one))
			sizeLabelName = labelName.cachedTransform.localScale;
		if (sizeLabelRank.Equals(Vector3.one))
			sizeLabelRank = labelRank.cachedTransform.localScale;
		gameObject.SetActive(true);
		FSTool.SetCharacterAvatar(data.characterID, spriteCharacter);
		FSTool.ResetLabelSize(labelName, sizeLabelName);
		FSTool.ResetLabelSize(labelRank, sizeLabelRank);
		labelName.text = data.name;
		switch (data.rank)
		{
			// Rank 0 shows placeholder rank and score.
			case 0:
				spriteMedal.enabled = false;
				labelRank.text = "-";
				labelScore.text = "----------";
				break;
			case 1:
			case 2:
			case 3:
				spriteMedal.enabled = true;
				// Ranks 1, 2 and 3 give "menu_022", "menu_021" and "menu_020".
				spriteMedal.spriteName = "menu_0" + (23 - data.rank);
				labelRank.text = data.rank.ToString();
				labelScore.text = data.score.ToString();
				break;
			default:
				spriteMedal.enabled = false;
				labelRank.text = data.rank.ToString();
				labelScore.text = data.score.ToString();
				break;
		}
		// Drag contents stay disabled until OnPress enables them.
		var uIDragPanelContents = (UIDragPanelContents)gameObject.GetComponent(typeof(UIDragPanelContents));
		if (uIDragPanelContents)
		{
			uIDragPanelContents.draggablePanel = draggablePanel;
			uIDragPanelContents.enabled = false;
		}
		mPanel = draggablePanel.panel;
		sID = data.sID;
		// Example: rank 42 gives "Rank#00000042".
		gameObject.name = "Rank#" + data.rank.ToString("00000000");
		if (!isPlayer)
		{
			currentTop[data.rank] = this;
			rank = data.rank;
			// The first registered rank sets both bounds; -1 means none registered since Release.
			if (minRank == -1)
			{
				minRank = rank;
				maxRank = rank;
			}
			else if (rank > maxRank)
			{
				maxRank = rank;
			}
			else if (rank < minRank)
			{
				minRank = rank;
			}
		}
		mRankData.vip.SetVIPIcon("CreasS_", spriteVIP[0], spriteVIP[1], spriteVIP[2]);
		// Same placeholder logic as the friend row, with FetchColor(148, 127, 107) for the empty
		// slots.
		for (var i = 0; i < spriteVIP.Length; i++)
		{
			if (!spriteVIP[i].enabled)
			{
				spriteVIP[i].enabled = true;
				spriteVIP[i].spriteName = "menu_066";
				spriteVIP[i].color = Utility.FetchColor(148, 127, 107);
			}
			else
			{
				spriteVIP[i].color = Color.white;
			}
		}
		enabled = false;
	}

	public virtual void OnClick()
	{
		PopPanelProfile.Active();
		// The own profile is chosen by matching the name label, then a friend by name, else the
		// rank data.
		if (labelName.text.Equals(MemberProfile.name))
			PopPanelProfile.self.UpdateMemberProfile();
		else
		{
			var friend = FriendInfo.GetFriend(labelName.text);
			if (friend != null)
				PopPanelProfile.self.UpdateFriendProfile(friend);
			else
				PopPanelProfile.self.UpdateTopMember(mRankData);
		}
	}

	public virtual void OnClickAlertBtn(int btn)
	{
		switch (btn)
		{
			case 0:
				ManagerReceive.SendInviteFriend(sID, OnReceiveInviteFriend);
				break;
		}
	}

	public virtual void OnReceiveInviteFriend(string data)
	{
	}

	/// <summary>
	/// The press is forwarded to the draggable panel, and drag contents are enabled only while
	/// held. A press starts tracking from the current y and hooks this row as the panel's
	/// drag-finished callback.
	/// </summary>
	public virtual void OnPress(bool pressed)
	{
		var component = (UIDragPanelContents)gameObject.GetComponent(typeof(UIDragPanelContents));
		component.draggablePanel.Press(pressed);
		component.enabled = pressed;
		if (pressed)
		{
			enabled = true;
			goCurrentPress = gameObject;
			isDragFinished = false;
			isMoveFinished = false;
			lastY = cachedTransform.position.y;
			component.draggablePanel.onDragFinished = OnDragFinished;
		}
	}

	/// <summary>
	/// Needs two calls: the panel's callback sets isDragFinished, and LateUpdate calls again once
	/// movement stops; only then are rows resynced and tracking disabled.
	/// </summary>
	public virtual void OnDragFinished()
	{
		isDragFinished = true;
		if (isMoveFinished)
		{
			SetCurrentVisible();
			enabled = false;
		}
	}

	public virtual bool IsVisible()
	{
		// The character sprite serves as the probe for the panel's clipping test.
		return mPanel.IsVisible(spriteCharacter);
	}

	public virtual void SetVisible()
	{
		if (mPanel.IsVisible(spriteCharacter))
		{
			gameObject.SetActive(true);
			Debug.Log(gameObject.name + " is visible");
			return;
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// An empty window is seeded with the first min(10, Count) ranks from minRank, assuming
	/// consecutive ranks. Example: 25 rows from rank 1: ranks 1..10 are activated, and the second
	/// loop deactivates 11..24, leaving maxRank 25 active.
	/// </summary>
	public static void SetCurrentVisible()
	{
		var index = 0;
		ComponentRankInfo info = null;
		if (currentShow.Count == 0)
		{
			maxShowCount = 0;
			var openCount = (currentTop.Count >= maxOpenCount) ? maxOpenCount : currentTop.Count;
			index = 0;
			while (index < openCount)
			{
				currentShow.Add(minRank + index);
				info = currentTop[minRank + index] as ComponentRankInfo;
				info.gameObject.SetActive(true);
				if (info.IsVisible())
					maxShowCount++;
				index++;
			}
			index = openCount;
			while (index < currentTop.Count - 1)
			{
				info = currentTop[minRank + index] as ComponentRankInfo;
				info.gameObject.SetActive(false);
				index++;
			}
			return;
		}
		// Otherwise every shown rank is activated, and ranks strictly between minRank and the
		// window, and between it and maxRank, are deactivated.
		var lastRank = currentShow[currentShow.Count - 1];
		index = 0;
		while (index < currentShow.Count)
		{
			info = currentTop[currentShow[index]] as ComponentRankInfo;
			info.gameObject.SetActive(true);
			index++;
		}
		index = minRank + 1;
		while (index < currentShow[0])
		{
			info = currentTop[index] as ComponentRankInfo;
			info.gameObject.SetActive(false);
			index++;
		}
		index = lastRank + 1;
		while (index < maxRank)
		{
			info = currentTop[index] as ComponentRankInfo;
			info.gameObject.SetActive(false);
			index++;
		}
	}

	public static void Release()
	{
		currentTop.Clear();
		currentShow.Clear();
		minRank = -1;
		maxRank = -1;
	}

	public static void OnScrollBarChanged(UIScrollBar sb)
	{
		ResetVisible(sb.scrollValue - tmpScrollValue);
		tmpScrollValue = sb.scrollValue;
	}

	public static void ResetVisible(float dis)
	{
		// Every row is activated before testing, so visibility is judged for all of them.
		currentShow.Clear();
		var showIter = currentTop.GetEnumerator();
		while (showIter.MoveNext())
		{
			var entry = (DictionaryEntry)showIter.Current;
			var info = entry.Value as ComponentRankInfo;
			info.gameObject.SetActive(true);
			if (info.IsVisible())
				currentShow.Add(info.rank);
		}
		var firstRank = 0;
		var lastRank = 0;
		if (currentShow.Count == 0)
		{
			// When nothing is visible, scroll direction picks the anchor: minRank for dis <= 0,
			// else maxRank.
			firstRank = ((dis <= 0) ? minRank : maxRank);
			lastRank = firstRank;
		}
		else
		{
			currentShow.Sort();
			firstRank = currentShow[0];
			lastRank = currentShow[currentShow.Count - 1];
		}
		// Free slots are split half before and the rest after, then shifted away from either end.
		// Example: 50 rows, visible 20..25 gives 4 free, adding 18, 19, 26, 27; visible 1..6 gives
		// overflow 2 before, so 7..10 are added.
		var freeCount = ((maxOpenCount >= currentTop.Count) ? currentTop.Count : maxOpenCount) - currentShow.Count;
		if (freeCount <= 0)
		{
			return;
		}
		var addBefore = freeCount / 2;
		var addAfter = freeCount - addBefore;
		var overflow = addBefore - (firstRank - 1);
		var index = 0;
		if (overflow > 0)
		{
			addBefore -= overflow;
			addAfter = freeCount - addBefore;
		}
		overflow = lastRank + addAfter - currentTop.Count;
		if (overflow > 0)
		{
			addAfter -= overflow;
			addBefore = freeCount - addAfter;
		}
		var newRank = 0;
		for (index = 0; index < addBefore; index++)
		{
			newRank = firstRank - (index + 1);
			// minRank and maxRank are excluded here because the hide loop below never deactivates
			// them.
			if (newRank > minRank)
				currentShow.Add(newRank);
			else
				break;
		}
		for (index = 0; index < addAfter; index++)
		{
			newRank = lastRank + (index + 1);
			if (newRank < maxRank)
				currentShow.Add(lastRank + (index + 1));
			else
				break;
		}
		currentShow.Sort();
		var hideIter = currentTop.GetEnumerator();
		while (hideIter.MoveNext())
		{
			var entry = (DictionaryEntry)hideIter.Current;
			var info = entry.Value as ComponentRankInfo;
			// Rows outside the window are hidden, except the first and last ranks.
			if (!currentShow.Contains(info.rank) && info.rank != minRank && info.rank != maxRank)
				info.gameObject.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
