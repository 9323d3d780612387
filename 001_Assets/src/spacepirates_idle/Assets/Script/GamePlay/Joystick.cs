using UnityEngine;

// The on-screen move stick: a finger that comes down inside the touch zone holds it, and its position is the
// finger's way from there, radius pixels being the full length (x right, y up, -1 to 1, zero when let go).
// The touch input sets the finger (fingerDown, fingerPosition in screen pixels); a disabled or frozen stick
// stays at zero.
[System.Serializable]
public class Joystick : MonoBehaviour
{
	[System.NonSerialized]
	public static bool fingerDown = false;
	[System.NonSerialized]
	public static Vector2 fingerPosition = Vector2.zero;

	public Vector2 position = Vector2.zero;
	public Rect touchZone;
	public float radius = 64f;

	private bool bFreeze;
	private bool bHold;
	private Vector2 holdPosition;

	public virtual void Set_TouchZone(Rect zone)
	{
		touchZone = zone;
	}

	public virtual void Update()
	{
		if(bFreeze || !fingerDown)
		{
			ResetJoystick();
			return;
		}
		if(!bHold)
		{
			if(!touchZone.Contains(fingerPosition)) return;
			bHold = true;
			holdPosition = fingerPosition;
		}
		Vector2 way = (fingerPosition - holdPosition) / radius;
		if(way.magnitude > 1) way = way.normalized;
		position = way;
	}

	public virtual void ResetJoystick()
	{
		bHold = false;
		position = Vector2.zero;
	}

	public virtual void Enable()
	{
		enabled = true;
	}

	public virtual void Disable()
	{
		ResetJoystick();
		enabled = false;
	}

	public virtual void Freeze()
	{
		bFreeze = true;
		ResetJoystick();
	}

	public virtual void UnFreeze()
	{
		bFreeze = false;
	}
}
