/*
 * Runs a story screen: Start sets the labels from tip text, shows goSub only when the title has
 * text, and ticks the check sprite when stories are off. Each tap advances the text, and once the
 * text display is disabled the tap finishes the story and destroys the screen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameStory : GameBase
{
	public UILabel labelTitle, labelNote, labelSkip;
	public UILabelTextShow textShow;
	public UISprite spriteCheck;
	public GameObject goSub;
	public UITable uiTable;
	
	public bool isStart = true;
	
	public virtual void OnDestroy()
	{
		spriteCheck = null;
	}
	
	public virtual void Start()
	{
		spriteCheck.enabled = !GameOption.showStory;
		labelSkip.text = MyTips.GetTip(15);
		labelNote.text = MyTips.GetTip(4025);
		
		goSub.SetActive(labelTitle.text.Length > 0);
		
		uiTable.repositionNow = true;
	}
	
	public virtual void OnTap(GameObject go)
	{
		// A disabled text display ends the story. Otherwise a tap on a finished page plays the
		// next one, and a tap mid-page jumps to the page end.
		if (!textShow.enabled)
			StartCoroutine(OnFinish(null));
		else
		{
			if (textShow.IsPageEnd())
				textShow.Play();
			else
				textShow.GoEnd();
		}
	}
	
	public virtual void OnSwitchStory(GameObject go)
	{
		spriteCheck.enabled = !spriteCheck.enabled;
		// A visible check mark means the story is skipped, so showStory stores the inverse.
		GameOption.showStory = !spriteCheck.enabled;
	}
	
	public virtual IEnumerator OnFinish(GameObject go)
	{
		// Sends 0 for an opening story and 1 otherwise. The flag is true only when a GameObject is
		// passed in, not for the tap path, which passes null.
		NewManagerStage.self.OnStoryEnd(isStart ? 0 : 1, go != null);
		Destroy(gameObject);
		yield return Resources.UnloadUnusedAssets();
	}
}
