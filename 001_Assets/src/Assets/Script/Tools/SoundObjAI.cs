/*
 * Plays the attached audio source on start and destroys the object once the clip's length has
 * passed. SetSound has to be called before Start for the new clip to be the one played.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundObjAI : MonoBehaviour
{
	private float StartTime;

	public virtual void Start()
	{
		StartTime = Time.time;
		audio.Play();
	}

	public virtual void SetSound(AudioClip audioclip)
	{
		audio.clip = audioclip;
	}

	public virtual void Update()
	{
		if(Time.time - StartTime > audio.clip.length)
			UnityEngine.Object.Destroy(gameObject);
	}
}
