using UnityEngine;

// The pad (EM_CONTROLTYPE.joystick): its left stick moves the hero, its right button fires. Whatever reads
// the pad sets its state here; controltype says whether the hero listens to the pad or to the screen
// (EM_CONTROLTYPE.device: the on-screen Joystick and the HUD's buttons).
public class HanderJoystickDemo
{
	[System.NonSerialized]
	public static EM_CONTROLTYPE controltype = EM_CONTROLTYPE.device;
	[System.NonSerialized]
	public static Vector2 stickL = Vector2.zero;	// x right, y up, each -1 to 1
	[System.NonSerialized]
	public static bool pressL = false;
	[System.NonSerialized]
	public static bool pressR = false;

	// The left stick's way, in degrees clockwise from up (the hero's eulerAngles.y).
	public static float GetMovRotation()
	{
		return Mathf.Repeat(Mathf.Atan2(stickL.x, stickL.y) * Mathf.Rad2Deg, 360f);
	}

	public static bool GetPressOrNotL()
	{
		return pressL;
	}

	public static bool GetPressOrNotR()
	{
		return pressR;
	}
}
