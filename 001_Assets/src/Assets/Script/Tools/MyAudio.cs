using System;
using UnityEngine;

// One sound on its own object: plays a clip (once or looping) through an AudioSource, tells its end call when
// a clip played once has ended, and takes its object away then if it is bOnceForDel.
[Serializable]
public class MyAudio : MonoBehaviour
{
	public delegate void EndCall();

	public bool bOnceForDel;
	public bool is2D;
	private AudioSource source;
	private EndCall endCall;
	private bool playing;
	private bool paused;

	public virtual void Awake()
	{
		source = gameObject.AddComponent<AudioSource>();
	}

	public virtual void Play()
	{
		paused = false;
		playing = source.clip != null;
		source.Play();
	}

	public virtual void Play(AudioClip clip)
	{
		source.clip = clip;
		Play();
	}

	public virtual void Play(AudioClip clip, bool loop)
	{
		source.loop = loop;
		Play(clip);
	}

	public virtual void Pause()
	{
		paused = true;
		source.Pause();
	}

	public virtual void Stop()
	{
		playing = false;
		paused = false;
		source.Stop();
	}

	public virtual void Set_Vol(float vol)
	{
		source.volume = vol;
	}

	public virtual void Set_EndCall(EndCall call)
	{
		endCall = call;
	}

	// True once the sound is not playing; a paused sound counts as ended only when asked to.
	public virtual bool IsEnd(bool pauseIsEnd)
	{
		if (paused)
			return pauseIsEnd;
		return !source.isPlaying;
	}

	public virtual void Update()
	{
		if (!playing || paused || source.isPlaying)
			return;
		playing = false;
		if (endCall != null)
			endCall();
		if (bOnceForDel)
			Destroy(gameObject);
	}
}
