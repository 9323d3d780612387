/*
 * Moves the object from its start position over durationTime seconds, then disables itself. X
 * moves linearly and y follows a back curve.
 */
using UnityEngine;

[System.Serializable]
public class TweenTest : MonoBehaviour
{
	public float nowTime 		= 0.0f;
	public float durationTime 	= 10.0f;
	public Vector3 destPos 		= new Vector3();
	
	Vector3 beginPos			= new Vector3();
	
	public float s = 1.70158f;
	
	
	
	// Use this for initialization
	public void Start ()
	{

		beginPos = transform.position;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		
		nowTime += Time.deltaTime;
		
		if(nowTime >= durationTime)
		{
			enabled=false;
		}
		else
		{
			// destPos acts as the offset added to the start. At t = d, x would be beginPos.x +
			// destPos.x.
			float temp = TweenLinear(nowTime, beginPos.x, destPos.x, durationTime);
			Vector3 tempPos = transform.position;
			tempPos.x = temp;
			transform.position = tempPos;
			
			temp = TweenBack(nowTime, beginPos.y, destPos.y, durationTime);
			tempPos = transform.position;
			tempPos.y = temp;
			transform.position = tempPos;
			
		}
	}
	
	public Vector3 TweenLinear(float t, Vector3 begin, Vector3 change, float duration)
	{
		t /= duration;
		return change * t * t * ((s + 1) * t - s) + begin;
	}
	
	public float TweenLinear(float t, float b, float c, float d)
	{
		return c * (t / d) + b;
	}
	
	/// <summary>
	/// With s = 1.70158, the curve goes below b before reaching b + c at t = d. For example, at t/d
	/// = 0.5 it gives 0.25 × (1.35079 − 1.70158) ≈ −0.088, so the value is b − 0.088c.
	/// </summary>
	public float TweenBack(float t, float b, float c, float d)
	{
		t /= d;
		return c * t * t * ((s + 1) * t - s) + b;
	}
}
