using UnityEngine;

// Bits of PlayerAI.autoCheck: the equipped items that work by themselves through a stage.
public class AutoItemCheck
{
	public const int strength = 1;		// item 2000: strength does not run out
	public const int detectRange = 2;	// item 2001: detect range
	public const int atkLv = 4;			// item 2002: weapon power
	public const int skillLv = 8;		// item 2003: skill power and cool down
}
