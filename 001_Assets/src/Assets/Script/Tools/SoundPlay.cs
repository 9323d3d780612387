using System;
using UnityEngine;

// The game's sounds by name: type 0 is a sound (asset bundle "sound_<name>"), type 1 music ("music_<name>").
public class SoundPlay
{
	[NonSerialized]
	private static MyAudio current;

	public static AudioClip Get_Sound(string name)
	{
		return GameAssetLoad.LoadAudio("sound", name, ".wav");
	}

	public static AudioClip Get_Music(string name)
	{
		return GameAssetLoad.LoadAudio("music", name, ".mp3");
	}

	// An empty name is no sound (the lobby's notes pass one).
	private static AudioClip Get_Clip(int type, string name)
	{
		return name.Length == 0 ? null : type == 1 ? Get_Music(name) : Get_Sound(name);
	}

	private static float Get_Vol(int type)
	{
		return type == 1 ? SoundManager.vol_music : SoundManager.vol_sound;
	}

	public static MyAudio PlayLoop(int type, string name)
	{
		MyAudio audio = SoundManager.CreateAudio(true, true, Get_Vol(type), (type == 1 ? "Music#" : "Sound#") + name);
		audio.Play(Get_Clip(type, name), true);
		return audio;
	}

	// Before the asset bundles are in, the clip comes from Resources/Sound.
	public static MyAudio PlayLoopFromResources(int type, string name)
	{
		MyAudio audio = SoundManager.CreateAudio(true, true, Get_Vol(type), (type == 1 ? "Music#" : "Sound#") + name);
		audio.Play((AudioClip)Resources.Load("Sound/" + name, typeof(AudioClip)), true);
		return audio;
	}

	public static MyAudio PlayOnce(int type, string name)
	{
		MyAudio audio = SoundManager.CreateAudio(true, false, Get_Vol(type), (type == 1 ? "Music#" : "Sound#") + name);
		audio.bOnceForDel = true;
		audio.Play(Get_Clip(type, name), false);
		return audio;
	}

	// One sound at a time (such as the coins counting up): a new one stops the one before.
	public static void PlaySound(string name, bool loop)
	{
		StopSound();
		current = SoundManager.CreateAudio(true, loop, SoundManager.vol_sound, "Sound#" + name);
		current.bOnceForDel = true;
		current.Play(Get_Sound(name), loop);
	}

	public static void StopSound()
	{
		if (current != null)
			UnityEngine.Object.Destroy(current.gameObject);
		current = null;
	}
}
