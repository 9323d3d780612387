using System;
using UnityEngine;

// A day of the daily login reward: the day, the award's icon and what it gives (awardContent), and a check
// mark once the day is reached.
[Serializable]
public class ComReward : MonoBehaviour
{
	public UILabel labelDay;
	public UILabel labelContent;
	public UISprite spriteIcon;
	public UISprite spriteCheck;
	[HideInInspector]
	public string awardContent;

	public virtual void Set(int day, int awardID)
	{
		labelDay.text = ColdText.Combine(MyTips.GetTip(21), day);
		spriteCheck.enabled = false;
		TableReward info = TableReward.GetData(awardID);
		if (info == null)
		{
			awardContent = string.Empty;
			labelContent.text = awardContent;
			return;
		}
		FSTool.SetIcon(spriteIcon, info.atlasName, info.spriteName);
		switch (info.type)
		{
		case 1:
			awardContent = TableCommodityDescription.GetData(info.idItem).name + " " + info.count;
			break;
		case 2:
			awardContent = MyTips.GetTip(3001) + " " + info.count;
			break;
		case 3:
			awardContent = MyTips.GetTip(3002) + " " + info.count;
			break;
		case 6:
			awardContent = TableMaterialTranslate.GetData(info.idItem) + " " + info.count;
			break;
		case 7:
			awardContent = info.count + " " + MyTips.GetTip(3054);
			break;
		default:
			awardContent = string.Empty;
			break;
		}
		labelContent.text = awardContent;
	}
}
