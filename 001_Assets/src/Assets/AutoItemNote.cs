/*
 * Shows a queue of text notes on a UILabel one at a time, each with an optional sound, and moves
 * to the next note either on a timer or when chosen tweens finish. Start gathers the "father"
 * tweens on this GameObject and the "child" tweens below it, then hooks the longest tween of each
 * needed group to OnTweenFinished. Each finish that meets the timing mode pops the next note
 * through ChangeNote and replays the tweens. When the queue runs out, it can message callWhenZero
 * and destroy the GameObject.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NotificationInfo {
	public string text;
	public string sound;

	public NotificationInfo(){
		text = string.Empty;
		sound = string.Empty;
	}

	static public NotificationInfo Create(string text, string sound){
		NotificationInfo note = new NotificationInfo();
		note.text = text;
		note.sound = sound;
		return note;
	}
}

[System.Serializable]
public class AutoItemNote : MonoBehaviour {

	public UILabel label;
	public List<NotificationInfo> listInfo = new List<NotificationInfo>();
	public List<UITweener> listFatherTw = new List<UITweener>();
	public List<UITweener> listChildTw = new List<UITweener>();

	//tween behavior
	public bool isFatherTwResetWhenNew = true;
	public bool isChildTwResetWhenNew = true;
	//new note timing
	public EM_NEWNOTETIMING emNewNoteTiming = EM_NEWNOTETIMING.bothTwFinished;
	//if useTime, then change note duration
	public float duration = 3f;
	/// <summary>
	/// When true, timing uses Time.realtimeSinceStartup, so notes keep advancing while
	/// Time.timeScale is zero. Otherwise scaled Time.time is used.
	/// </summary>
	public bool ingoreTimeScale = true;
	//when last note ended
	public bool isDestroyWhenZero = true;
	public GameObject callWhenZero;
	public string functionName;


	private bool isFatherTwFinished = false;
	private bool isChildTwFinished = false;
	private UITweener twFather;
	private UITweener twChild;
	private float timeStart;

	public virtual void Start() {
		UITweener[] temp = null;
		if(listFatherTw.Count == 0){
			temp = gameObject.GetComponents<UITweener>();
			if(temp != null)
				listFatherTw = new List<UITweener>(temp); 
		}

		if(listChildTw.Count == 0){
			// Passing true includes inactive children. The result also holds this object's own
			// tweens, so those already in the father list are skipped to keep the two groups
			// disjoint.
			UITweener[] tempList = gameObject.GetComponentsInChildren<UITweener>(true);
			
			for(int i = 0; i < tempList.Length; i ++){
				if(!listFatherTw.Contains(tempList[i]))
					listChildTw.Add(tempList[i]);
			}
		}

		switch(emNewNoteTiming){
		case EM_NEWNOTETIMING.fatherTwFinished:
			this.twFather = SetTweenFinishedCall(listFatherTw);
			if(twFather == null)
				Debug.Log("AutoItemNote Start Warning - fatherTwFinished : no father tween can set finished event");
			// Without a reset the father tween is never replayed, so it cannot finish again and no
			// further note would appear.
			if(!isFatherTwResetWhenNew)
				Debug.LogWarning("isFatherTwResetWhenNew is false but New note timing is fatherTwFinished, it can not change new note");
			break;

		case EM_NEWNOTETIMING.childTwFinished:
			this.twChild = SetTweenFinishedCall(listChildTw);
			if(twChild == null)
				Debug.Log("AutoItemNote Start Warning - childTwFinished : no child tween can set finished event");
			if(!isChildTwResetWhenNew)
				Debug.LogWarning("isChildTwResetWhenNew is false but New note timing is childTwFinished, it can not change new note");
			break;

		case EM_NEWNOTETIMING.bothTwFinished:
			this.twFather = SetTweenFinishedCall(listFatherTw);
			if(twFather == null)
				Debug.Log("AutoItemNote Start Warning - bothTwFinished : no father tween can set finished event");
			this.twChild = SetTweenFinishedCall(listChildTw);
			if(twChild == null)
				Debug.Log("AutoItemNote Start Warning - bothTwFinished : no child tween can set finished event");

			if(!isFatherTwResetWhenNew && !isChildTwResetWhenNew)
				Debug.LogWarning("isFatherTwResetWhenNew & isChildTwResetWhenNew are false but New note timing is bothTwFinished, it can not change new note");
			break;

		case EM_NEWNOTETIMING.useTime:
			timeStart = !ingoreTimeScale ? Time.time : Time.realtimeSinceStartup;
			break;
		}
	}

	public virtual void Update() {
		if(this.emNewNoteTiming == EM_NEWNOTETIMING.useTime){
			float timeNow = !ingoreTimeScale ? Time.time : Time.realtimeSinceStartup;
			if(timeNow - timeStart >= duration){
				// On success the timer restarts from now, so each note shows for about duration
				// seconds. On an empty queue the object may be destroyed instead.
				if(ChangeNote())
					timeStart = !ingoreTimeScale ? Time.time : Time.realtimeSinceStartup;
				else{
					if(isDestroyWhenZero)
						Destroy(gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Sets the tween finished call.
	/// </summary>
	/// <returns>The tween finished call.</returns>
	/// <param name="list">List.</param>
	public virtual UITweener SetTweenFinishedCall(List<UITweener> list) {
		// Only the longest tween of the group gets the finish callback, since it ends last when
		// all start together. A strict greater-than keeps the first on ties, so durations 0.5,
		// 1.2, 1.2 pick index 1. Assigning onFinished replaces any callback already there. An
		// empty list returns null.
		if(list.Count > 0) {
			float max = -1f;
			UITweener maxDurationInShortestList = null;
			for(int i = 0; i < list.Count; i++) {
				if(list[i].duration > max) {
					maxDurationInShortestList = list[i];
					max = list[i].duration;
				}
			}
			maxDurationInShortestList.onFinished = this.OnTweenFinished;
			return maxDurationInShortestList;
		}
		else
			return null;
	}

	public virtual bool ChangeNote() {
		// Notes are consumed first in, first out: the head entry is shown and its sound played,
		// then it is removed. On an empty queue the label is left unchanged, and false tells
		// callers the notes have run out.
		if(listInfo.Count > 0) {
			label.text = listInfo[0].text;
			SoundPlay.PlayOnce(0, listInfo[0].sound);
			listInfo.RemoveAt(0);
			return true;
		}
		else
			return false;
	}

	/// <summary>
	/// Call when Tweens finish
	/// </summary>
	/// <returns><c>void</c>, nothing.</returns>
	/// <param name="tw">Tw.</param>
	public virtual void OnTweenFinished(UITweener tw) {
			

		bool isCanNewNote = false;

		switch(emNewNoteTiming){
		case EM_NEWNOTETIMING.fatherTwFinished:
			if(tw == twFather) {
				this.isFatherTwFinished = true;
				isCanNewNote = true;
			}
			break;
		case EM_NEWNOTETIMING.childTwFinished:
			if(tw == twChild) {
				this.isChildTwFinished = true;
				isCanNewNote = true;
			}
			break;
		case EM_NEWNOTETIMING.bothTwFinished:
			if(tw == twFather)
				this.isFatherTwFinished = true;

			if(tw == twChild)
				this.isChildTwFinished = true;

			// Flags accumulate across separate callbacks. A group whose reset option is off keeps
			// its flag set after a new note, so later the other group's finish alone triggers the
			// next note.
			if(this.isFatherTwFinished && this.isChildTwFinished) 
				isCanNewNote = true;
			break;
		}


		if(isCanNewNote){

			// Flags are cleared only for groups that are replayed, because a cleared flag on a
			// tween that never replays would block every later note.
			if(this.ChangeNote()) {
				UITweener tempTW;
				if(this.isFatherTwResetWhenNew) {
					foreach(UITweener tempTW_in_foreach in listFatherTw){
						tempTW = tempTW_in_foreach;
						tempTW.Reset();
						tempTW.Play(true);
					}
					this.isFatherTwFinished = false;
				}
				if(this.isChildTwResetWhenNew) {
					foreach(UITweener tempTW_in_foreach in listChildTw){
						tempTW = tempTW_in_foreach;
						tempTW.Reset();
						tempTW.Play(true);
					}
					this.isChildTwFinished = false;
				}
			}
			else {
				// With DontRequireReceiver, a target lacking functionName raises no error. The
				// message goes out before any destroy.
				if(callWhenZero != null && !string.IsNullOrEmpty(functionName))
					callWhenZero.SendMessage(functionName, null, SendMessageOptions.DontRequireReceiver);
				if(isDestroyWhenZero)
					Destroy(gameObject);
			}
		}
	}

	public virtual void AddNote(string note, string sound) {
		NotificationInfo info = new NotificationInfo();
		info.text = note;
		info.sound = sound;
		this.listInfo.Add(info);
	}

	/// <summary>
	/// Sets the noti list.
	/// </summary>
	/// <returns><c>void</c>, nothing.</returns>
	/// <param name="list">List.</param>
	public virtual void SetNotList(List<string> list) {
		this.listInfo.Clear();
		for(int i = 0; i < list.Count; i ++)
			AddNote(list[i], string.Empty);
	}
	
	/// <summary>
	/// Sets the note list.
	/// </summary>
	/// <returns><c>void</c>, nothing.</returns>
	public virtual void SetNoteList(List<NotificationInfo> list) {
		if(list == null) return;
		// The caller's list object itself is kept, so ChangeNote removes entries from it as notes
		// are shown.
		this.listInfo = list;  
	}

	/// <summary>
	/// Restarts all tweens and shows the next note.
	/// </summary>
	public virtual void Active() {
		UITweener tempTW;
		foreach(UITweener tempTW_in_foreach in listFatherTw){
			tempTW = tempTW_in_foreach;
			tempTW.Reset();
			tempTW.Play(true);
		}
		foreach(UITweener tempTW_in_foreach in listChildTw){
			tempTW = tempTW_in_foreach;
			tempTW.Reset();
			tempTW.Play(true);
		}
		this.ChangeNote();
	}
}
