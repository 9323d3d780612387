using System;
using System.Collections;
using UnityEngine;

// On the lobby: starts the first tutorial step not finished whose trigger is met (member level, hero level,
// stage reached; step 18 once a mission is complete): its guide section (the step told to the server as done),
// or else its window.
[Serializable]
public class UITutorialCheck : MonoBehaviour
{
	[NonSerialized]
	public static bool missionComplete;

	public virtual void Start()
	{
		TableTutorial next = null;
		foreach (DictionaryEntry entry in TableTutorial.table)
		{
			TableTutorial step = (TableTutorial)entry.Value;
			if (!MemberProfile.IsTutorialFinished(step.id) && Triggered(step) && (next == null || step.id < next.id))
				next = step;
		}
		if (next == null)
			return;
		if (next.section > 0)
		{
			MemberProfile.tutorial.Add(next.id);
			GameSaveLoad.SaveTutorial();
			if (MyGameSetting.isOnline)
				ManagerReceive.SendTeach(next.id);
			UITutorial.Show(next.section);
		}
		else if (next.hasWindow)
			PopPanelTutorial.Active(0, next.id);
	}

	private bool Triggered(TableTutorial step)
	{
		if (step.id == 18)
			return missionComplete;
		int heroLv = MyCharacterInfo.current == null ? 0 : MyCharacterInfo.current.lv[0] + 1;
		return MemberProfile.lv >= step.triggerMemberLv && heroLv >= step.triggerCharacterLv && MemberProfile.lastStage >= step.triggerStage;
	}
}
