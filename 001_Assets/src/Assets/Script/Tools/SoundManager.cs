using System;
using UnityEngine;

public class SoundManager
{
	[NonSerialized]
	public static float vol_music = 1f;
	[NonSerialized]
	public static float vol_sound = 1f;

	// A sound object of its own: is2D plays it at the listener, loop repeats its clip.
	public static MyAudio CreateAudio(bool is2D, bool loop, float vol, string name)
	{
		MyAudio audio = new GameObject(name).AddComponent<MyAudio>();
		audio.is2D = is2D;
		audio.Set_Vol(vol);
		audio.Play(null, loop);
		return audio;
	}

	// Plays the clip once; its object goes when it ends.
	public static void CreateOnceAudio(AudioClip clip, float vol, string name)
	{
		MyAudio audio = CreateAudio(true, false, vol, name);
		audio.bOnceForDel = true;
		audio.Play(clip, false);
	}
}
