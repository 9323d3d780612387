using System;
using System.Collections;
using UnityEngine;

// The tutorial window of a step (TableTutorial, texts from Tutorial_Text): mode 0 shows the step a guide or the
// lobby's check reached and gives its reward once (gold, gems), marking the step finished; mode 1, from the
// lobby's Tutorial button, lets the player read the steps with windows one after another, rewarding nothing.
[Serializable]
public class PopPanelTutorial : BasePopPanel
{
	public UISprite spriteShow;
	public UILabel labelTitle;
	public UILabel labelText;
	public GameObject goBtnNext;
	public GameObject goBtnPrev;

	[NonSerialized]
	public static PopPanelTutorial self;

	private int mode;
	private int id;

	public override void Awake()
	{
		base.Awake();
		self = this;
		if (TableTutorialTranslate.table.Count == 0)
			TableTutorialTranslate.Read();
	}

	public virtual void Show(int showMode, int showID)
	{
		mode = showMode;
		id = showID;
		TableTutorial step = TableTutorial.GetData(id);
		TableTutorialTranslate text = TableTutorialTranslate.table[id] as TableTutorialTranslate;
		labelSub.text = MyTips.GetTip(1012);
		labelTitle.text = text == null ? string.Empty : text.sub;
		labelText.text = text == null ? string.Empty : text.text;
		spriteShow.spriteName = step == null ? string.Empty : step.spriteName;
		goBtnNext.SetActive(mode == 1 && Window(id, 1) > 0);
		goBtnPrev.SetActive(mode == 1 && Window(id, -1) > 0);
		if (mode == 0 && step != null && !MemberProfile.IsTutorialFinished(id))
			Reward(step);
	}

	private void Reward(TableTutorial step)
	{
		MemberProfile.tutorial.Add(step.id);
		GameSaveLoad.SaveTutorial();
		if (step.gold > 0)
		{
			MemberProfile.gold += step.gold;
			GameSaveLoad.SaveGold();
		}
		if (step.gem > 0)
		{
			MemberProfile.gem += step.gem;
			GameSaveLoad.SaveGem();
		}
		if (UIResourcesInfo.self != null)
		{
			UIResourcesInfo.self.RefreshGold();
			UIResourcesInfo.self.RefreshGem();
		}
		if (MyGameSetting.isOnline)
			ManagerReceive.SendTeach(step.id);
	}

	// The next (dir 1) or previous (-1) step that has a window, 0 when there is none.
	private int Window(int from, int dir)
	{
		int found = 0;
		foreach (DictionaryEntry entry in TableTutorial.table)
		{
			TableTutorial step = (TableTutorial)entry.Value;
			if (!step.hasWindow || (step.id - from) * dir <= 0)
				continue;
			if (found == 0 || (step.id - found) * dir < 0)
				found = step.id;
		}
		return found;
	}

	public virtual void OnClickNext(GameObject go)
	{
		Show(mode, Window(id, 1));
	}

	public virtual void OnClickPrev(GameObject go)
	{
		Show(mode, Window(id, -1));
	}

	public static void Active(int showMode, int showID)
	{
		if (self == null)
			GameAssetLoad.LoadUI("PopPanelTutorial", false);
		self.gameObject.SetActive(true);
		self.Show(showMode, showID);
	}
}
