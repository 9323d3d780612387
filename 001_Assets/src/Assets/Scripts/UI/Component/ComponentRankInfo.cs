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

	[HideInInspector]
	public bool isPlayer;

	[HideInInspector]
	public int rank;

	private Vector3 sizeLabelName = Vector3.one;

	private Vector3 sizeLabelRank = Vector3.one;

	private int sID;

	private RankData mRankData;

	private UIPanel mPanel;

	private float lastY;

	private Transform cachedTransform;

	private bool isDragFinished;

	private bool isMoveFinished;

	[NonSerialized]
	private static GameObject goCurrentPress;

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
		if (!Mathf.Approximately(cachedTransform.position.y, lastY))
		{
			var num = cachedTransform.position.y - lastY;
			var num2 = 0;
			var num3 = 0;
			while (num3 < currentShow.Count)
			{
				if (currentTop.ContainsKey(currentShow[num3]) && (currentTop[currentShow[num3]] as ComponentRankInfo).IsVisible())
					num2++;
				num3++;
			}
			if (num2 < maxShowCount)
			{
				ResetVisible(num);
				goCurrentPress.SetActive(true);
			}
			else
			{
				GameObject gameObject = null;
				var num4 = -1;
				if (num > 0)
				{
					if (currentTop.ContainsKey(currentShow[currentShow.Count - 1] + 1))
					{
						num4 = currentShow[currentShow.Count - 1] + 1;
						if ((currentTop[num4 - 1] as ComponentRankInfo).IsVisible())
						{
							(currentTop[num4] as ComponentRankInfo).gameObject.SetActive(true);
							currentShow.Add(num4);
							if (currentShow.Count > maxOpenCount)
							{
								gameObject = (currentTop[currentShow[0]] as ComponentRankInfo).gameObject;
								if (gameObject != goCurrentPress && currentShow[0] > 1)
								{
									gameObject.SetActive(false);
								}
								currentShow.RemoveAt(0);
							}
						}
					}
				}
				else if (num < 0 && currentTop.ContainsKey(currentShow[0] - 1))
				{
					var num5 = currentShow[0] - 1;
					if ((currentTop[currentShow[0]] as ComponentRankInfo).IsVisible())
					{
						(currentTop[num5] as ComponentRankInfo).gameObject.SetActive(true);
						currentShow.Add(num5);
						currentShow.Sort();
						if (currentShow.Count > maxOpenCount)
						{
							num4 = currentShow[currentShow.Count - 1];
							gameObject = (currentTop[num4] as ComponentRankInfo).gameObject;
							if (gameObject != goCurrentPress && num4 < currentTop.Count)
							{
								gameObject.SetActive(false);
							}
							currentShow.RemoveAt(currentShow.Count - 1);
						}
					}
				}
			}
		}
		else if (isDragFinished)
		{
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
			case 0:
				spriteMedal.enabled = false;
				labelRank.text = "-";
				labelScore.text = "----------";
				break;
			case 1:
			case 2:
			case 3:
				spriteMedal.enabled = true;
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
		var uIDragPanelContents = (UIDragPanelContents)gameObject.GetComponent(typeof(UIDragPanelContents));
		if (uIDragPanelContents)
		{
			uIDragPanelContents.draggablePanel = draggablePanel;
			uIDragPanelContents.enabled = false;
		}
		mPanel = draggablePanel.panel;
		sID = data.sID;
		gameObject.name = "Rank#" + data.rank.ToString("00000000");
		if (!isPlayer)
		{
			currentTop[data.rank] = this;
			rank = data.rank;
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

	public static void SetCurrentVisible()
	{
		var num = 0;
		ComponentRankInfo componentRankInfo = null;
		if (currentShow.Count == 0)
		{
			maxShowCount = 0;
			var num2 = (currentTop.Count >= maxOpenCount) ? maxOpenCount : currentTop.Count;
			num = 0;
			while (num < num2)
			{
				currentShow.Add(minRank + num);
				componentRankInfo = currentTop[minRank + num] as ComponentRankInfo;
				componentRankInfo.gameObject.SetActive(true);
				if (componentRankInfo.IsVisible())
					maxShowCount++;
				num++;
			}
			num = num2;
			while (num < currentTop.Count - 1)
			{
				componentRankInfo = currentTop[minRank + num] as ComponentRankInfo;
				componentRankInfo.gameObject.SetActive(false);
				num++;
			}
			return;
		}
		var num3 = currentShow[currentShow.Count - 1];
		num = 0;
		while (num < currentShow.Count)
		{
			componentRankInfo = currentTop[currentShow[num]] as ComponentRankInfo;
			componentRankInfo.gameObject.SetActive(true);
			num++;
		}
		num = minRank + 1;
		while (num < currentShow[0])
		{
			componentRankInfo = currentTop[num] as ComponentRankInfo;
			componentRankInfo.gameObject.SetActive(false);
			num++;
		}
		num = num3 + 1;
		while (num < maxRank)
		{
			componentRankInfo = currentTop[num] as ComponentRankInfo;
			componentRankInfo.gameObject.SetActive(false);
			num++;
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
		currentShow.Clear();
		var enumerator = currentTop.GetEnumerator();
		while (enumerator.MoveNext())
		{
			var dictionaryEntry = (DictionaryEntry)enumerator.Current;
			var componentRankInfo = dictionaryEntry.Value as ComponentRankInfo;
			componentRankInfo.gameObject.SetActive(true);
			if (componentRankInfo.IsVisible())
				currentShow.Add(componentRankInfo.rank);
		}
		var num = 0;
		var num2 = 0;
		if (currentShow.Count == 0)
		{
			num = ((dis <= 0) ? minRank : maxRank);
			num2 = num;
		}
		else
		{
			currentShow.Sort();
			num = currentShow[0];
			num2 = currentShow[currentShow.Count - 1];
		}
		var num3 = ((maxOpenCount >= currentTop.Count) ? currentTop.Count : maxOpenCount) - currentShow.Count;
		if (num3 <= 0)
		{
			return;
		}
		var num4 = num3 / 2;
		var num5 = num3 - num4;
		var num6 = num4 - (num - 1);
		var num7 = 0;
		if (num6 > 0)
		{
			num4 -= num6;
			num5 = num3 - num4;
		}
		num6 = num2 + num5 - currentTop.Count;
		if (num6 > 0)
		{
			num5 -= num6;
			num4 = num3 - num5;
		}
		var num9 = 0;
		for (num7 = 0; num7 < num4; num7++)
		{
			num9 = num - (num7 + 1);
			if (num9 > minRank)
				currentShow.Add(num9);
			else
				break;
		}
		for (num7 = 0; num7 < num5; num7++)
		{
			num9 = num2 + (num7 + 1);
			if (num9 < maxRank)
				currentShow.Add(num2 + (num7 + 1));
			else
				break;
		}
		currentShow.Sort();
		var enumerator2 = currentTop.GetEnumerator();
		while (enumerator2.MoveNext())
		{
			var dictionaryEntry2 = (DictionaryEntry)enumerator2.Current;
			var componentRankInfo2 = dictionaryEntry2.Value as ComponentRankInfo;
			if (!currentShow.Contains(componentRankInfo2.rank) && componentRankInfo2.rank != minRank && componentRankInfo2.rank != maxRank)
				componentRankInfo2.gameObject.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
