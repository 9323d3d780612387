/*
 * On Start, plays sound_clip once through SoundManager at the shared sound volume, if a clip is
 * assigned.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class LittleCallSound : MonoBehaviour
{
	public AudioClip sound_clip;
	public AudioClip debut_sound;

	public virtual void Start()
	{
		if ((bool) sound_clip)
			SoundManager.CreateOnceAudio(sound_clip, SoundManager.vol_sound, "LittleCallSound");
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
