using UnityEngine;

// The clip names a role plays for attacking, moving, running and waiting (SetWeapon suffixes them with the
// weapon's animation numbers, e.g. "atk01"; without the clip the two digits are dropped).
[System.Serializable]
public class ANIMATIONNAME
{
	public string atk = "atk";
	public string move = "move";
	public string run = "run";
	public string wait = "wait";
}
