/*
 * Fills the panel from a hero's idWeapon through WEAPONINFO and the weapon text table; Active only
 * loads and shows the panel, so UpdateUI has to be called after it to fill the contents.
 */
using System;
using UnityEngine;

// A hero's unique weapon: its icon, name, description and level (when the hero is the player's).
[Serializable]
public class PopPanelUniqueWeapon : BasePopPanel
{
	public UISprite spriteIcon;
	public UILabel labelName;
	public UILabel labelDesc;
	public UILabel labelLv;

	[NonSerialized]
	public static PopPanelUniqueWeapon self;

	public override void Awake()
	{
		base.Awake();
		self = this;
	}

	public virtual void UpdateUI(TableCharacter character, bool isPurchased)
	{
		WEAPONINFO info = WEAPONINFO.GetData(character.idWeapon);
		FSTool.SetIcon(spriteIcon, info.atlasName, info.spriteName);
		TableWeaponTranslate text = TableWeaponTranslate.GetData(info.id);
		labelName.text = text == null ? string.Empty : text.name;
		// The panel's subtitle repeats the weapon name.
		labelSub.text = labelName.text;
		labelDesc.text = text == null ? string.Empty : text.desc;
		int lv = MemberProfile.GetWeaponLv(info.id);
		// An unpurchased hero or a level below 0 leaves the level empty; level 2 shows +2.
		labelLv.text = isPurchased && lv >= 0 ? "+" + lv : string.Empty;
	}

	public static void Active()
	{
		if (self == null)
			GameAssetLoad.LoadUI("PopPanelUniqueWeapon", false);
		self.gameObject.SetActive(true);
	}
}
