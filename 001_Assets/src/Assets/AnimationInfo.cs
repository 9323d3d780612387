using UnityEngine;
using System.Collections.Generic;

// Told when a clip of an AnimationInfo has ended: the AnimationInfo's index in its MyAnimation and the clip.
public delegate void AnimationInfo_EndCall(int index, string clip_name);

// One Animation of a model as MyAnimation drives it: the clip it plays now, whether that clip's end is still
// to be told (and to whom), whether it starts again by itself, and the object its animation events go to.
[System.Serializable]
public class AnimationInfo
{
	public Animation animation;
	public string clip_nowPlay = string.Empty;
	public bool bAutoReplay;
	[System.NonSerialized]
	public bool bSendAnimationEnd;
	[System.NonSerialized]
	public List<AnimationInfo_EndCall> List_EndCall = new List<AnimationInfo_EndCall>();
	[System.NonSerialized]
	public AnimationEventInfo @event;

	public virtual void Init(GameObject go)
	{
		if(animation == null) animation = (Animation)go.GetComponentInChildren(typeof(Animation));
		if(animation == null) return;

		@event = (AnimationEventInfo)animation.gameObject.GetComponent(typeof(AnimationEventInfo));
		if(@event == null) @event = (AnimationEventInfo)animation.gameObject.AddComponent(typeof(AnimationEventInfo));
	}

	public virtual void Play()
	{
		Play(clip_nowPlay);
	}

	public virtual void Play(string clip_name)
	{
		clip_nowPlay = clip_name;
		animation.Play(clip_name);
		bSendAnimationEnd = true;
	}

	public virtual bool IsPlaying()
	{
		return animation.isPlaying;
	}

	public virtual bool IsPlaying(string clip_name)
	{
		return animation.IsPlaying(clip_name);
	}

	public virtual void CallEnd(int index)
	{
		AnimationInfo_EndCall[] calls = List_EndCall.ToArray();
		for(int i=0; i<calls.Length; i++) calls[i](index, clip_nowPlay);
	}

	public virtual void SetAnimationSpeed(string clip_name, float speed)
	{
		animation[clip_name].speed = speed;
	}

	public virtual void SetAllAnimationSpeed(float speed)
	{
		foreach(AnimationState state in animation) state.speed = speed;
	}

	public virtual void AddAllAnimationSpeed(float addition)
	{
		foreach(AnimationState state in animation) state.speed += addition;
	}

	// A paused animation keeps its clip and place: it is simply not run until Continue.
	public virtual void Pause()
	{
		animation.enabled = false;
	}

	public virtual void Continue()
	{
		animation.enabled = true;
	}

	public virtual float GetAnimationLength(string clip_name)
	{
		return animation[clip_name].length;
	}

	public virtual void VisibleModel(bool visible)
	{
		Renderer[] renders = animation.gameObject.GetComponentsInChildren<Renderer>(true);
		for(int i=0; i<renders.Length; i++) renders[i].enabled = visible;
	}
}
