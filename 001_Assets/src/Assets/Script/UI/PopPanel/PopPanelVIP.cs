using System;
using UnityEngine;

// The VIP tiers: a tab for each kind (Team, Discover, Fight) showing its five ComVIPPurchase cards, bought one
// after another with gems. What was bought is sent to the server when the panel closes.
[Serializable]
public class PopPanelVIP : BasePopPanel
{
	public UICheckbox[] cbType = new UICheckbox[3];

	[NonSerialized]
	public static PopPanelVIP self;

	private ComVIPPurchase[] com;
	private int type;

	public override void Awake()
	{
		base.Awake();
		self = this;
		labelSub.text = MyTips.GetTip(1015);
		com = GetComponentsInChildren<ComVIPPurchase>(true);
		for (int i = 0; i < cbType.Length; i++)
		{
			int t = i;
			cbType[i].onStateChange = delegate(bool state) { if (state) ShowType(t); };
		}
	}

	public override void OnEnable()
	{
		base.OnEnable();
		ShowType(type);
	}

	public override void OnDisable()
	{
		base.OnDisable();
		if (MyGameSetting.isOnline)
			ManagerReceive.SendPurchaseVIP();
	}

	// A card is bought (2) below the kind's level, on sale (1) at it, locked (0) above it.
	public virtual void ShowType(int t)
	{
		type = t;
		int lv = VIP.GetLocal().FetchLv(t);
		for (int i = 0; i < com.Length; i++)
			com[i].Set(t, com[i].index < lv ? 2 : com[i].index == lv ? 1 : 0);
	}

	public virtual void OnPurchaseFinished(int index)
	{
		ShowType(type);
	}

	public static void Active()
	{
		if (self == null)
			GameAssetLoad.LoadUI("PopPanelVIP", false);
		self.gameObject.SetActive(true);
	}
}
