/*
 * Shakes the object's z position around a given value along a sine wave whose amplitude falls
 * linearly to zero, then puts it back at that value. A call to ShockEnable while a shake is
 * running is ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class ShockY : MonoBehaviour
{
	private bool bShock;
	private float ShockStartTime;
	private float ShockSpeed;
	private float ValueOrg;
	private float Amplitude;
	private float TimeConst;
	private int ShockTimePerSec;

	public virtual void ShockEnable(float amplitude, float timeconst, float valueorg, int shocktimepersec)
	{
		if ( bShock ) return;
		bShock = true;
		ShockStartTime = Time.time;
		Amplitude = amplitude;
		TimeConst = timeconst;
		ValueOrg = valueorg;
		ShockTimePerSec = shocktimepersec;
	}

	public virtual void Update()
	{
		if ( !bShock )
			return;
		// The amplitude falls from Amplitude to 0 in half a second, so with Amplitude 1 it is 0.5
		// at 0.25 s and the shake ends at 0.5 s.
		ShockSpeed = Amplitude - Amplitude * (Time.time - ShockStartTime) * 2 ;
		
		// 6.28 approximates 2π, so ShockTimePerSec is the number of oscillations per second.
		float _z = ValueOrg + ShockSpeed * Mathf.Sin(6.28f * ShockTimePerSec * (Time.time - ShockStartTime));
		transform.position = new Vector3(transform.position.x, transform.position.y, _z);
		
		if(ShockSpeed <= 0)
		{
			bShock = false;
			transform.position = new Vector3(transform.position.x, transform.position.y, ValueOrg);
		}
	}
}
