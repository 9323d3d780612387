/*
 * First-hero choice popup: each hero button stores its candidate and opens a yes/no alert that
 * calls OnClickAlertBtn on this object by name. Button 0 closes the panel, makes the candidate the
 * used character, refreshes the icon and selection, and saves; button 1 keeps the panel open.
 */
using UnityEngine;
using System;

[Serializable]
public class PopPanelSelectFirstHero : BasePopPanel
{
	// Public
	public UILabel labelHint = null;
	public UILabel labelSam = null;
	public UILabel labelJenny = null;
	
	[NonSerialized]
	public static PopPanelSelectFirstHero self = null;
	
	// Private
	private int tmpSelect = 6040001;
	
	
	public override void Awake()
	{
		base.Awake();
		self = this;
		
		labelSub.text = MyTips.GetTip (31);
		labelHint.text = MyTips.GetTip (32);
	
		labelSam.text = TableCharacterDescription.GetData (6040001).characterName;
		labelJenny.text = TableCharacterDescription.GetData (6030001).characterName;
	}

	public virtual void OnClickJenny(GameObject go)
	{
		tmpSelect = 6030001;
		
		// The alert calls OnClickAlertBtn by name, so renaming that method breaks the
		// confirmation.
		PopPanelAlertMessage.ActiveYesNo(1000, "", MyTips.GetTip( 33 ), gameObject, "OnClickAlertBtn", new string[]{ MyTips.GetTip( 10001 ), MyTips.GetTip( 3025 ) });
	}

	public virtual void OnClickSam(GameObject go)
	{
		tmpSelect = 6040001;
		
		PopPanelAlertMessage.ActiveYesNo(1000, "", MyTips.GetTip( 34 ), gameObject, "OnClickAlertBtn", new string[]{ MyTips.GetTip( 10001 ), MyTips.GetTip( 3025 ) });
	}
	
	public virtual void OnClickAlertBtn (int button)
	{
		
		switch (button)
		{
		// OK
		case 0:
			OnClose(null);
			// Only confirmed choices reach MemberProfile; cancelling leaves tmpSelect changed but
			// unused.
			MemberProfile.useCharacter = tmpSelect;
			ComponentSimpleMember.self.SetIcon();
			MyCharacterInfo.SetSelect(MemberProfile.useCharacter);
				
			// Saved last, after the profile and icon are updated.
			GameSaveLoad.SaveUseCharacter();
		break;
		// No
		case 1:
		break;
		}
	}
	
	
	public static void Active()
	{
		if(self==null) GameAssetLoad.LoadUI("PopPanelSelectFirstHero", false);
		self.gameObject.SetActive(true);
	}
}
