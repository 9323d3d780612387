/*
 * Turns the object by fixed angles once every RotateTime seconds. The turn is a jump per tick
 * rather than a smooth motion, and a RotateTime of 0 turns it every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateObj : MonoBehaviour
{
	public float RotateX;
	public float RotateY;
	public float RotateZ;
	public float RotateTime;
	private float Timer;

	public virtual void Start()
	{
		Timer = Time.time;
	}

	public virtual void Update()
	{
		if(Time.time - Timer >= RotateTime)
		{
			transform.Rotate(RotateX,RotateY,RotateZ);
			Timer = Time.time;
		}
	}
}
