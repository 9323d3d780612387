using UnityEngine;

// The part of the battle HUD that the hero's PlayerAI works: GamePlay gives it the HUD's buttons, bars and
// heart. It shows the hero's hearts, the rush (strength) bar, the skill's and the item's cool down on their
// buttons, the weapons, the item count and the shield, and, once the fight starts (SetNotification), passes
// the buttons on to PlayerAI: rush, skill and item on a click, a weapon while its button is held down.
[System.Serializable]
public class PlayerWidgetController : MonoBehaviour
{
	public UIButtonFunctionalIntegrate buttonRush;
	public UIButtonFunctionalIntegrate buttonSkill;
	public UIButtonFunctionalIntegrate buttonItem;
	public UIButtonFunctionalIntegrate[] buttonWeapon = new UIButtonFunctionalIntegrate[2];
	public GameObject goShield;
	public UISprite spriteRushFill1;
	public UISprite spriteRushFill2;
	public UISprite spriteHp;
	public UITweener twCharacterHurt;

	// names of the widgets inside the buttons
	public string nameFill = "FilledSprite";
	public string nameIcon = "Icon";
	public string nameCount = "Label";

	private PlayerAI playerAI;
	private int itemID;
	private bool bRushEnable = true;
	private float hurtEndTime;

	public virtual void WidgetInit()
	{
		playerAI = (PlayerAI)GetComponent(typeof(PlayerAI));
		SetRushFill(1);
		SetRightRushFillSprite(0);
		SetFill(buttonSkill, 1);
		SetFill(buttonItem, 1);
		if(twCharacterHurt) twCharacterHurt.enabled = false;
		UpdateHp();
	}

	public virtual void SetNotification()
	{
		buttonRush.SetClickNotification(gameObject, "OnTriggerRush");
		buttonSkill.SetClickNotification(gameObject, "OnTriggerSkill");
		buttonItem.SetClickNotification(gameObject, "OnTriggerItem");
		for(int i=0; i<buttonWeapon.Length; i++)
		{
			if(!buttonWeapon[i]) continue;
			AddPressMessage(buttonWeapon[i].gameObject, "OnTriggerWeapon" + (i + 1), UIButtonMessage.Trigger.OnPress);
			AddPressMessage(buttonWeapon[i].gameObject, "OnTriggerStopFire", UIButtonMessage.Trigger.OnRelease);
		}
	}

	public virtual void AddPressMessage(GameObject button, string functionName, UIButtonMessage.Trigger trigger)
	{
		if(button.GetComponent(typeof(Collider)) == null) button.AddComponent(typeof(BoxCollider));
		UIButtonMessage message = (UIButtonMessage)button.AddComponent(typeof(UIButtonMessage));
		message.target = gameObject;
		message.functionName = functionName;
		message.trigger = trigger;
	}

	public virtual void Update()
	{
		UpdateHp();
		if(twCharacterHurt && twCharacterHurt.enabled && Time.time >= hurtEndTime)
		{
			twCharacterHurt.enabled = false;
			twCharacterHurt.Reset();
		}
	}

	//-------- hearts

	public virtual void UpdateHp()
	{
		if(!playerAI || !spriteHp) return;
		int org = playerAI.baseAI.info_org.list_areainfo[0].hp;
		int now = playerAI.baseAI.info_now.list_areainfo[0].hp;
		spriteHp.fillAmount = (org > 0) ? (float)now / org : 0f;
	}

	// The heart flashes for time seconds.
	public virtual void ActiveHurt(float time)
	{
		UpdateHp();
		hurtEndTime = Time.time + time;
		if(twCharacterHurt) twCharacterHurt.Play(true);
	}

	//-------- rush

	public virtual void SetRushFill(float fillAmount)
	{
		spriteRushFill1.fillAmount = fillAmount;
		spriteRushFill2.fillAmount = fillAmount;
	}

	// 0: the usual bar, 1: the bar of the strength coming back by force.
	public virtual void SetRightRushFillSprite(int index)
	{
		spriteRushFill1.enabled = index == 0;
		spriteRushFill2.enabled = index == 1;
	}

	public virtual void ControlledRush(bool isRun)
	{
		if(isRun) buttonRush.SetColor(Color.yellow);
		else buttonRush.ReSetOrgColor();
	}

	public virtual void DisableRush()
	{
		if(!bRushEnable) return;
		bRushEnable = false;
		buttonRush.EnableButton(false);
	}

	public virtual void EnableRush()
	{
		if(bRushEnable) return;
		bRushEnable = true;
		buttonRush.EnableButton(true);
	}

	//-------- skill and item

	public virtual void SetFill(UIButtonFunctionalIntegrate button, float fillAmount)
	{
		UISprite fill = button.GetWidget(nameFill) as UISprite;
		if(fill) fill.fillAmount = fillAmount;
	}

	public virtual void ControlledSkill()
	{
		buttonSkill.EnableButton(false);
		SetFill(buttonSkill, 0);
	}

	// The skill's cool down; true (and the button back) once it is over.
	public virtual bool SetSkillFill(float fillAmount)
	{
		SetFill(buttonSkill, fillAmount);
		if(fillAmount < 1) return false;
		buttonSkill.EnableButton(true);
		return true;
	}

	public virtual void ShowSkillButton(bool show)
	{
		buttonSkill.SetVisible(show);
	}

	// The item the hero brought (0: none) and how many of it can still be used.
	public virtual void ItemInit(int id, int count)
	{
		itemID = id;
		buttonItem.SetVisible(id > 0);
		SetItemCount(count);
	}

	public virtual void SetItemCount(int count)
	{
		UILabel label = buttonItem.GetWidget(nameCount) as UILabel;
		if(label) label.text = count.ToString();
	}

	public virtual void ControlledItem(int count)
	{
		SetItemCount(count);
		buttonItem.EnableButton(false);
		SetFill(buttonItem, 0);
	}

	public virtual bool SetItemFill(float fillAmount)
	{
		SetFill(buttonItem, fillAmount);
		if(fillAmount < 1) return false;
		buttonItem.EnableButton(true);
		return true;
	}

	public virtual void DisableItem()
	{
		SetItemCount(0);
		buttonItem.EnableButton(false);
	}

	public virtual void ShowItemButton(bool show)
	{
		buttonItem.SetVisible(show && itemID > 0);
	}

	//-------- weapons and shield

	public virtual void SetWeaponSprite(int index, string atlasName, string spriteName)
	{
		UISprite icon = buttonWeapon[index].GetWidget(nameIcon) as UISprite;
		if(!icon) return;
		GameObject atlas = GameAssetLoad.LoadAtlas(atlasName);
		if(atlas) icon.atlas = (UIAtlas)atlas.GetComponent(typeof(UIAtlas));
		icon.spriteName = spriteName;
	}

	public virtual void HideWeapon(int index)
	{
		if(index < buttonWeapon.Length && buttonWeapon[index]) buttonWeapon[index].SetVisible(false);
	}

	public virtual void ShowWeapon(int index)
	{
		if(index < buttonWeapon.Length && buttonWeapon[index]) buttonWeapon[index].SetVisible(true);
	}

	public virtual void ShieldCheck(int count)
	{
		goShield.SetActive(count > 0);
	}
}
