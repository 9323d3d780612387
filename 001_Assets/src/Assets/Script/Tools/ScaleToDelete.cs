/*
 * Waits DestroyStartTime seconds, then shrinks the object (type 0) or grows it (type 1) in steps
 * of 0.05 on every axis. It destroys the object, or its parent when DestroyWhich is nonzero, once
 * x scale reaches 0 or 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ScaleToDelete : MonoBehaviour
{
	public int WhichType;
	public float DestroyStartTime;
	public float DestroyTime;
	public int DestroyWhich;
	private float StartTime;
	private float ScaleTime;
	private int iState;

	public virtual void Start()
	{
		StartTime = Time.time;
		// Twenty steps of 0.05 cover a full scale change, so scaling from 1 to 0 takes about
		// DestroyTime seconds. For example, 2 seconds gives one step every 0.1 s.
		ScaleTime = DestroyTime / 20;
	}
	
	public virtual void Update()
	{
		switch (iState)
		{
		case 0:
				if(Time.time - StartTime > DestroyStartTime)
					iState = 1;
				break;
			case 1:
				switch (WhichType)
				{
				case 0:
					if(Time.time - StartTime >= ScaleTime)
					{
						// StartTime is reused here as the time of the last step.
						StartTime = Time.time;
						transform.localScale = new Vector3(transform.localScale.x-0.05f,transform.localScale.y,transform.localScale.z);
						transform.localScale = new Vector3(transform.localScale.x,transform.localScale.y-0.05f,transform.localScale.z);
						transform.localScale = new Vector3(transform.localScale.x,transform.localScale.y,transform.localScale.z-0.05f);
					}
					// Only x is checked, so the y and z scales are expected to match it.
					if(transform.localScale.x <= 0)
					{
						if(DestroyWhich == 0)
							UnityEngine.Object.Destroy(gameObject);
						else
							UnityEngine.Object.Destroy(gameObject.transform.parent.gameObject);
					}
					break;
				case 1:
						if(Time.time - StartTime >= ScaleTime)
					{
						StartTime = Time.time;
						transform.localScale = new Vector3(transform.localScale.x+0.05f,transform.localScale.y,transform.localScale.z);
						transform.localScale = new Vector3(transform.localScale.x,transform.localScale.y+0.05f,transform.localScale.z);
						transform.localScale = new Vector3(transform.localScale.x,transform.localScale.y,transform.localScale.z+0.05f);
					}
					if(transform.localScale.x >= 1)
					{
						if(DestroyWhich == 0)
							UnityEngine.Object.Destroy(gameObject);
						else
							UnityEngine.Object.Destroy(gameObject.transform.parent.gameObject);
					}
					break;
				}
				break;
		}
	}
}
