/*
 * Announces newly gained characters and items one after another. SetRoleContent and SetItemContent
 * queue a message with an optional voice clip, and Start shows the first. Each tween finish then
 * shows the next. When the queue is empty, the object deactivates and sends functionName to
 * eventReceiver.
 */
using UnityEngine;
using System.Collections.Generic;

//出現新角色，隨機與為道具的出現
[System.Serializable]
public class GameNewStuff : MonoBehaviour
{
	public UILabel labelNew;
	public UILabel labelContent;
	
	public UITweener tween;
	
	/// <summary>
	/// Kept in step with listSound: every add and every removal at index 0 touches both lists.
	/// </summary>
	public List<string> listContent = new List<string>();
	
	//角色語音，亂數
	public List<string> listSound = new List<string>();
	
	//通知節點
	public GameObject eventReceiver;
	public string functionName;
	
	public virtual void Start ()
	{
		tween.onFinished = OnTweenFinish;
		
		ShowNextContent();
		tween.Play(true);
	}
	
	public virtual void SetRoleContent(int id, string soundName)
	{
		TableCharacterDescription td = TableCharacterDescription.GetData(id);
		
		// Ids with no table entry are skipped without a message.
		if(td != null)
		{
			listContent.Add(ColdText.Combine(MyTips.GetTip(7017), new string[] { td.characterName }));
			listSound.Add(soundName);
		}
	}
	
	public virtual void SetItemContent(int id)
	{
		TableCommodityDescription td = TableCommodityDescription.GetData(id);
		
		if(td != null)
		{
			listContent.Add(ColdText.Combine(MyTips.GetTip(7016), new string[] { td.name }));
			// An empty name means no sound is played for this entry.
			listSound.Add(string.Empty);
		}
	}
	
	//依照listContent顯示
	public virtual void ShowNextContent ()
	{
		if(listContent.Count > 0)
		{
			labelContent.text = listContent[0];
			
			if(!string.IsNullOrEmpty(listSound[0]))
				SoundPlay.PlayOnce(0, listSound[0]);
			
			listContent.RemoveAt(0);
			listSound.RemoveAt(0);
			
			tween.Reset();
			tween.Play(true);
		}
		else
		{
			gameObject.SetActive(false);

			// DontRequireReceiver avoids an error when eventReceiver has no such method.
			eventReceiver.SendMessage(functionName, null, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void OnTweenFinish (UITweener tw)
	{
		ShowNextContent();	
	}
}
