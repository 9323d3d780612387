/*
 * Shows the panel on demand: Active loads the prefab when no instance exists yet and relies on
 * Awake to set self, then shows it and fills the icon and texts from the trait tables by trait id.
 */
using System;
using UnityEngine;

// A hero's unique trait: its icon, name and description.
[Serializable]
public class PopPanelUniqueTrait : BasePopPanel
{
	public UISprite spriteIcon;
	public UILabel labelName;
	public UILabel labelDesc;

	[NonSerialized]
	public static PopPanelUniqueTrait self;

	public override void Awake()
	{
		base.Awake();
		self = this;
		labelSub.text = MyTips.GetTip(5014);
	}

	public virtual void UpdateUI(int trait)
	{
		TableTraitDetail detail = TableTraitDetail.GetData(trait);
		// Without detail data the icon keeps whatever it showed before.
		if (detail != null)
			FSTool.SetIcon(spriteIcon, detail.atlasName, detail.spriteName);
		TableTraitTranslate text = TableTraitTranslate.GetData(trait);
		labelName.text = text == null ? string.Empty : text.name;
		labelDesc.text = text == null ? string.Empty : text.fullDesc;
	}

	public static void Active(int trait)
	{
		if (self == null)
			GameAssetLoad.LoadUI("PopPanelUniqueTrait", false);
		self.gameObject.SetActive(true);
		self.UpdateUI(trait);
	}
}
