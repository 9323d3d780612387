using UnityEngine;

// The on-screen move stick: a finger that comes down inside the touch zone holds it, and its position is the
// finger's way from there, radius pixels being the full length (x right, y up, -1 to 1, zero when let go).
// The finger is one of the touch screen's (Input); a disabled or frozen stick stays at zero.
[System.Serializable]
public class Joystick : MonoBehaviour
{
	public Vector2 position = Vector2.zero;
	public Rect touchZone;
	public float radius = 64f;

	private bool bFreeze;
	private bool bHold;
	private int finger;
	private Vector2 holdPosition;

	public virtual void Set_TouchZone(Rect zone)
	{
		touchZone = zone;
	}

	public virtual void Update()
	{
		if(bFreeze)
		{
			ResetJoystick();
			return;
		}
		Touch touch = new Touch();
		bool down = false;
		for(int i = 0; i < Input.touchCount && !down; i++)
		{
			touch = Input.GetTouch(i);
			down = bHold ? touch.fingerId == finger : touchZone.Contains(touch.position);
		}
		if(!down)
		{
			ResetJoystick();
			return;
		}
		if(!bHold)
		{
			bHold = true;
			finger = touch.fingerId;
			holdPosition = touch.position;
		}
		Vector2 way = (touch.position - holdPosition) / radius;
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
