/*
 * Plays a scripted conversation in two alternating slots, slot 0 (upper) and slot 1 (lower). Each
 * slot has its own name label, typing text, tap hint, character texture and loud/normal base
 * sprite. NewDialog takes the next entry from info and switches slots when the speaker changes. It
 * greys the previous speaker and starts a base tween, and OnTweenBaseFinish then fills in the text
 * and name. OnTap finishes the page, plays on, or moves to the next entry through OnDialogEnd.
 * bUp, lastDialog, tweenBaseNow and spriteBaseNow are the state these callbacks share. When info
 * runs out, everything is hidden, NewManagerStage is told, and the state is reset so the dialog
 * can run again.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameDialog : GameBase
{
	public UILabel[] labelName = new UILabel[2];
	public UILabelTextShow[] dialogTextShow = new UILabelTextShow[2];
	public UILabel[] labelTap = new UILabel[2];
	
	public UISprite[] spriteBaseLoud = new UISprite[2];
	public UISprite[] spriteBaseNormal = new UISprite[2];
	
	public UITexture[] textureCharacter = new UITexture[2];
	
	public UITweener[] tweenRole = new UITweener[2];
	public UITweener[] tweenBaseLoud = new UITweener[2];
	public UITweener[] tweenBaseNormal = new UITweener[2];
	
	public GameObject goBtnSkip;
	public UILabel labelBtnSkip;
	
	/// <summary>
	/// Colours captured in Awake, so a greyed element can be restored, or greyed again as original
	/// times Color.gray, without the tint compounding.
	/// </summary>
	private Color[] colorName = new Color[2];
	private Color[] colorDialog = new Color[2];
	private Color[] colorTap = new Color[2];
	private Color[] colorBaseLoud = new Color[2];
	private Color[] colorBaseNormal = new Color[2];
	
	public bool isStart = true;
	
	public List<DialogInfo> info;
	private DialogInfo lastDialog;
	/// <summary>
	/// Index of the next entry in info to read; reset to 0 once the last entry has closed.
	/// </summary>
	public int indexDialog = 0;			//for 開場前半
	
	/// <summary>
	/// True means slot 0 is active and false means slot 1. It starts false and flips on every
	/// speaker change, so the first speaker always lands in slot 0.
	/// </summary>
	private bool bUp = false;
	/// <summary>
	/// Set the first time a second speaker appears, which is when slot 1's widgets are activated.
	/// </summary>
	private bool bOpenDown = false;
	
	/// <summary>
	/// Per slot, the base sprite (loud or normal variant) currently shown, so it can be hidden when
	/// the next entry picks a variant.
	/// </summary>
	private UISprite[] spriteBaseNow = new UISprite[2];
	
	private UITweener tweenBaseNow; 	//讓開場前半時下方會等對話框出現再顯示

	/// <summary>
	/// Snapshots colours before any greying and routes typing-finished and base-tween-finished
	/// events back to this component.
	/// </summary>
	public virtual void Awake ()
	{
		for(int i = 0; i < 2; i++)
		{
			colorName[i] = labelName[i].color;
			colorDialog[i] = dialogTextShow[i].label.color;
			colorTap[i] = labelTap[i].color;
			
			colorBaseLoud[i] = spriteBaseLoud[i].color;
			colorBaseNormal[i] = spriteBaseNormal[i].color;
			
			dialogTextShow[i].eventReceiver = gameObject;
			// Method name passed as a string, so renaming OnShowNext silently breaks the tap hint.
			dialogTextShow[i].callWhenFinished = "OnShowNext";
			
			tweenBaseLoud[i].onFinished = OnTweenBaseFinish;
			tweenBaseNormal[i].onFinished = OnTweenBaseFinish;
		}
		labelBtnSkip.text = MyTips.GetTip(15);
		
	}
	public virtual void OnDestroy()
	{
		for(int i = 0; i < 2; i++)
		{
			spriteBaseLoud[i] = null;
			spriteBaseNormal = null;
			textureCharacter[i].mainTexture = null;
			spriteBaseNow[i] = null;
		}
	}
	/// <summary>
	/// Taps are ignored while the active base tween runs, because the text for the entry has not
	/// been set yet.
	/// </summary>
	public virtual void OnTap (GameObject go)
	{
		int showIdx = bUp == true ? 0 : 1;
		
		if(tweenBaseNow.enabled == true)
			return;
		
		UILabelTextShow theLabel = dialogTextShow[showIdx];
		// A disabled text component closes this entry; otherwise a finished page calls Play, and
		// an unfinished one is jumped to its end with GoEnd and the tap hint shown.
		if(!theLabel.enabled)
		{
			OnDialogEnd();
		}
		else if(theLabel.IsPageEnd())
		{
			theLabel.Play();
		}
		else
		{
			theLabel.GoEnd();
			labelTap[showIdx].enabled = true;
		}
	}
	
	/// <summary>
	/// Returns false and changes nothing when every entry is used. For example, roles A, A, B: the
	/// first entry flips bUp to true (slot 0), the second stays in slot 0, and the third flips to
	/// slot 1 and greys slot 0.
	/// </summary>
	public virtual bool NewDialog ()
	{
		if(indexDialog >= info.Count)
			return false;
		
		//indexDialog 指向之後要看的對話的index
		DialogInfo dialog = info[indexDialog++];
		bool bTurnOver = false;		//有換人時，lastDialog的顯示(灰色)換等
		
		// Slot of the previous speaker, taken before bUp may flip.
		int showLastIndex = bUp == true ? 0 : 1;
		if(lastDialog == null || lastDialog.role != dialog.role)
		{
			bUp = !bUp;
			bTurnOver = true;
		}
			
		int showNowIdx = bUp == true ? 0 : 1;

		//前一個人物的底板不顯示
		if(spriteBaseNow[showNowIdx] != null)
			spriteBaseNow[showNowIdx].gameObject.SetActive(false);
		
		//選硬底板
		UISprite[] baseNow = dialog.loud == false ? spriteBaseNormal : spriteBaseLoud;
		// Remembered so the next call can hide this variant before choosing again.
		spriteBaseNow[showNowIdx] = baseNow[showNowIdx];
			
		Color[] cBaseNow = dialog.loud == false ? colorBaseNormal : colorBaseLoud;
		
		//複數人物同時顯示
		//有換下一個角色出現才切換灰色
		if(bTurnOver == true)
	 	{
			//前一個角色轉為灰色
			if(lastDialog == null == false)
			{
				// The previous speaker keeps its texture but is dimmed, along with its name, text
				// and tap hint.
				textureCharacter[showLastIndex].color = Color.gray;
				
				labelName[showLastIndex].color = colorName[showLastIndex] * Color.gray;
				dialogTextShow[showLastIndex].label.color = colorDialog[showLastIndex] * Color.gray;
				labelTap[showLastIndex].color = colorTap[showLastIndex] * Color.gray;
				
				spriteBaseNow[showLastIndex].color = cBaseNow[showLastIndex] * Color.gray;
				
				//第二位角色出現時才顯示下方欄位
				if(bOpenDown == false)
				{
					// Slot 1 stays hidden through the first speaker and is opened only here, on
					// the first change of speaker.
					textureCharacter[showNowIdx].gameObject.SetActive(true);
					
					labelName[showNowIdx].gameObject.SetActive(true);
					dialogTextShow[showNowIdx].gameObject.SetActive(true);
					labelTap[showNowIdx].gameObject.SetActive(true);
					
					bOpenDown = true;
				}
			}
				
			textureCharacter[showNowIdx].color = Color.white;
			
			labelName[showNowIdx].color = colorName[showNowIdx];
			dialogTextShow[showNowIdx].label.color = colorDialog[showNowIdx];
			labelTap[showNowIdx].color = colorTap[showNowIdx];
			
			// Texture is looked up by "logrole" followed by the role value.
			textureCharacter[showNowIdx].mainTexture = GameAssetLoad.LoadTexture("logrole" + dialog.role);
			tweenRole[showNowIdx].Reset();
			tweenRole[showNowIdx].Play(true);
			
		}
		else
		{
			//上一人物的底板不顯示
			if(spriteBaseNow[showLastIndex] != null)
				spriteBaseNow[showLastIndex].gameObject.SetActive(false);
		}
		
		spriteBaseNow[showNowIdx].gameObject.SetActive(true);
		spriteBaseNow[showNowIdx].color = cBaseNow[showNowIdx];
		
		UITweener[] twBaseNow = dialog.loud == false ? tweenBaseNormal : tweenBaseLoud;
		// Kept so OnTap can block input until this tween ends.
		tweenBaseNow = twBaseNow[showNowIdx];
		
		tweenBaseNow.Reset();
		tweenBaseNow.Play(true);
		
		// Name and tap hint are hidden and the text cleared until OnTweenBaseFinish fills them.
		labelName[showNowIdx].enabled = false;
		labelTap[showNowIdx].enabled = false; 
		
		dialogTextShow[showNowIdx].label.text = string.Empty;
		lastDialog = dialog;
		
		return true;
	}
	
	/// <summary>
	/// Moves to the next entry. When none remain, it hides the dialog and both slots, reports 0 for
	/// the start dialog or 1 otherwise, then resets indexDialog, bUp, bOpenDown and lastDialog.
	/// </summary>
	public virtual void OnDialogEnd ()
	{
		if(NewDialog() == false)
		{
			gameObject.SetActive(false);
			spriteBaseNow[0].gameObject.SetActive(false);
			
			if(bOpenDown == true)
			{
				textureCharacter[1].gameObject.SetActive(false);
				
				labelName[1].gameObject.SetActive(false);
				dialogTextShow[1].gameObject.SetActive(false);
				labelTap[1].gameObject.SetActive(false);
				
				spriteBaseNow[1].gameObject.SetActive(false);
			}
			
			NewManagerStage.self.OnDialogEnd(isStart ? 0 : 1);
			
			indexDialog = 0;
			bUp = false;
			bOpenDown = false;
			
			lastDialog = null;
		}
	}
	
	/// <summary>
	/// Called by name from UILabelTextShow; shows the tap hint of the active slot.
	/// </summary>
	public virtual void OnShowNext ()
	{
		labelTap[bUp == true ? 0 : 1].enabled = true;
	}
	
	/// <summary>
	/// Every loud and normal base tween of both slots lands here, and it always writes lastDialog
	/// into the slot bUp points at.
	/// </summary>
	public virtual void OnTweenBaseFinish (UITweener tw)
	{		
		int theIndex = bUp == true ? 0 : 1;

		dialogTextShow[theIndex].SetText(lastDialog.text);
		dialogTextShow[theIndex].Play();
		dialogTextShow[theIndex].GoEnd();
		
		labelName[theIndex].enabled = true;
		labelName[theIndex].text = lastDialog.name;
	}

	/// <summary>
	/// Pushing indexDialog to info.Count makes NewDialog return false, so OnDialogEnd goes straight
	/// to its closing branch.
	/// </summary>
	public virtual void OnClickSkip (GameObject go)
	{
		indexDialog = info.Count;
		OnDialogEnd();
	}
}
