/*
 * Daily login reward popup. On its first enable it builds one ComDailyReward row per
 * TableDailyAward entry, checks off each day up to the saved login count, and attaches the
 * highlight effect to the current day's row. UpdateUI repeats the marking from
 * CacheData.continousLogin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PopPanelDailyReward : BasePopPanel
{
	public UILabel labelGet;
	public UILabel labelNotice;
	public UITable uiTable;
	public Transform tfDayEffect;
	private List<ComReward> list = new List<ComReward>();
	[NonSerialized]
	public static PopPanelDailyReward self;

	public override void Awake()
	{
		base.Awake();
		self = this;
		labelSub.text = MyTips.GetTip(19);
		labelNotice.text = MyTips.GetTip(20);
	}

	public override void OnEnable()
	{
		base.OnEnable();
		// Rows are built only once; later enables keep the existing rows and marks.
		if (list.Count == 0)
		{
			int loginDays = GameSaveLoad.LoadDailyReward();
			labelGet.text = string.Empty;
			tfDayEffect.gameObject.SetActive(false);
			for (int i = 0; i < TableDailyAward.list.Count; i++)
			{
				GameObject comObject = GameAssetLoad.LoadUI("ComDailyReward", false);
				Transform comTransform = comObject.transform;
				Vector3 localScale = comTransform.localScale;
				comTransform.parent = uiTable.transform;
				comTransform.localScale = localScale;
				comTransform.localPosition = new Vector3(0f, 0f, 0f);
				ComReward comReward = (ComReward)comObject.GetComponent(typeof(ComReward));
				comReward.Set(i + 1, TableDailyAward.list[i]);
				list.Add(comReward);
				// For example, loginDays 3 checks rows 0–2 and puts the effect and award text on
				// row 2. loginDays 0 checks none and leaves the effect hidden.
				if (loginDays - 1 >= i)
				{
					if (loginDays - 1 == i)
					{
						tfDayEffect.gameObject.SetActive(true);
						FollowArea followArea = (FollowArea)tfDayEffect.gameObject.AddComponent(typeof(FollowArea));
						followArea.follow = comTransform;
						followArea.bAngles = false;
						labelGet.text = comReward.awardContent;
					}
					comReward.spriteCheck.enabled = true;
				}
			}
			// Lays out the newly added rows.
			uiTable.repositionNow = true;
		}
	}

	public virtual void UpdateUI()
	{
		if (list.Count > 0)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (CacheData.continousLogin - 1 >= i)
				{
					if (CacheData.continousLogin - 1 == i)
					{
						// Reuses the FollowArea added in OnEnable rather than adding a second one.
						FollowArea followArea = (FollowArea)tfDayEffect.gameObject.GetComponent(typeof(FollowArea));
						if (followArea == null)
						{
							followArea = (FollowArea)tfDayEffect.gameObject.AddComponent(typeof(FollowArea));
						}
						followArea.follow = list[i].transform;
						followArea.bAngles = false;
						labelGet.text = list[i].awardContent;
					}
					list[i].spriteCheck.enabled = true;
				}
			}
		}
		else
		{
			Debug.LogError("PopPanelDailyReward error - no ComReward list");
		}
	}

	/// <summary>
	/// Returns true only when the prefab had to be loaded, which makes this showing the panel's
	/// first.
	/// </summary>
	public static bool Active()
	{
		bool result = false;
		if (!self)
		{
			GameAssetLoad.LoadUI("PopPanelDailyReward", false);
			result = true;
		}
		self.gameObject.SetActive(true);
		return result;
	}
}
