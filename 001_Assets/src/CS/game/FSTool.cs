/*
 * Static UI helpers that set NGUI sprites from table data, enable or disable buttons, and format
 * labels. Each Set...Icon method looks up a row by id and passes its atlas and sprite names to
 * SetIcon.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class FSTool : MonoBehaviour
{
	public static void SetCharacterAvatar(int id, UISprite sprite)
	{
		TableCharacter _tc = TableCharacter.GetData(id);

		SetIcon(sprite, _tc.atlasFull, _tc.spriteFull);
	}

	public static void SetTraitIcon(int trait, UISprite sprite)
	{	
		TableTraitDetail _tf = TableTraitDetail.GetData(trait);

		SetIcon(sprite, _tf.atlasName, _tf.spriteName);
	}

	public static void SetWeaponIcon(int weapon, UISprite sprite)
	{
		WEAPONINFO _wi = WEAPONINFO.GetData(weapon);

		SetIcon(sprite, _wi.atlasName, _wi.spriteName);
	}

	public static void SetPropsIcon(int props, UISprite sprite)
	{
		TableCommodity _tc = TableCommodity.GetData(props);

		SetIcon(sprite, _tc.atlasName, _tc.spriteName);
	}

	public static void SetSkillIcon(int character, UISprite sprite)
	{
		TableCharacter _tc = TableCharacter.GetData(character);

		SetIcon(sprite, _tc.atlasSkill, _tc.spriteSkill);
	}

	public static void SetIcon(UISprite sprite, string atlasName, string spriteName)
	{
		// Loads an atlas only when the sprite's current atlas has a different name.
		if (sprite.atlas == null || sprite.atlas.gameObject.name != atlasName)
			sprite.atlas = GameAssetLoad.LoadAtlas(atlasName).GetComponent(typeof(UIAtlas)) as UIAtlas;
		sprite.spriteName = spriteName;
	}

	public static void EnableButton(UIButtonFunctionalIntegrate button, UIButtonColor buttonColor = null, bool enable = false)
	{
		// Does nothing when the collider already matches. Because enable defaults to false,
		// calling it without that argument disables the button.
		if (enable == button.GetColliderState())
			return;

		if (buttonColor)
			buttonColor.enabled = enable;

		if (enable)
		{
			button.EnableCollider(true);
			button.SetColor(Color.white);
		}
		else
		{
			button.EnableCollider(false);
			button.SetColor(Color.gray);
		}
	}

	public static void ResetLabelSize(UILabel label, Vector3 size)
	{
		label.cachedTransform.localScale = size;
		// Disabling and re-enabling the label runs its disable and enable handlers after the scale
		// change.
		label.enabled = false;
		label.enabled = true;
	}

	public static string GetLabelPercentage(float amount)
	{
		// Values below 0.0001, negative ones included, show as "0%". Exactly 1 shows as "100%".
		// 0.1234 shows as "12.34%".
		if (amount >= 0.0001f)
		{
			if (amount == 1)
				return "100%";
			return string.Empty + (amount * 100).ToString("0.00") + "%";
		} else
			return "0%";
	}

	public static void SetLastLogin(UILabel label, string last_login)
	{
		string str = string.Empty;
		if (last_login.ToLower().Equals("false"))
			str = "0" + MyTips.GetTip(3032);
		else
		{
			System.DateTime dt = System.Convert.ToDateTime(last_login);
			// The elapsed time is measured against UTC shifted by eight hours. For example, 30
			// hours gives Days 1, so days are shown, not hours.
			System.TimeSpan st = System.DateTime.UtcNow.AddHours(8).Subtract(dt);
			if (st.Days > 0)
				str = str + st.Days + MyTips.GetTip(3031);
			else
				str = str + st.Hours + MyTips.GetTip(3032);
			str = str + " " + MyTips.GetTip(3049);
		}

		label.text = str;
		label.enabled = true;
	}

	public static void SetTextAndPlayTween(UILabel label, string text)
	{
		label.text = text;

		UITweener[] uts = label.cachedTransform.GetComponents<UITweener>();
		UITweener ut;
		int j = 0;
		// Every tweener on the label is reset and played forward again.
		for (; j < uts.Length; j++)
		{
			ut = uts[j];
			ut.Reset();
			ut.Play(true);
		}
	}

	public virtual void Main()
	{
	}
}
