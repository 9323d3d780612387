using UnityEngine;

// A sound an effect plays, and whether it loops.
[System.Serializable]
public class AudioClipInfo
{
	public AudioClip clip;
	public bool loop;
}
