/*
 * Shows a single announcement popup. Active loads the prefab when no instance exists, relying on
 * Awake to set self, then activates it. Each enable replays the child tweens and copies
 * CacheData.announcement into the content label.
 */
using System;
using UnityEngine;

[Serializable]
public class PopPanelAnnouncement : BasePopPanel
{
	public UILabel labelContent;
	public UILabel labelClose;
	private UITweener[] tws;
	[NonSerialized]
	public static PopPanelAnnouncement self;

	public override void Awake()
	{
		base.Awake();
		self = this;
		labelSub.text = MyTips.GetTip(4026);
		labelClose.text = MyTips.GetTip(10001);
	}

	public override void OnEnable()
	{
		base.OnEnable();
		// The first enable only collects the child tweens; later enables reset and replay them.
		if (tws == null)
		{
			tws = gameObject.GetComponentsInChildren<UITweener>();
		}
		else
		{
			UITweener[] array = tws;
			for (int i = 0; i < ((Array)array).Length; i++)
			{
				UITweener val = array[i];
				val.Reset();
				val.Play(true);
			}
		}
		UpdateText();
	}

	public virtual void UpdateText()
	{
		labelContent.text = CacheData.announcement;
	}

	public static void Active()
	{
		if (!self)
		{
			GameAssetLoad.LoadUI("PopPanelAnnouncement", false);
		}
		self.gameObject.SetActive(true);
	}
}
