/*
 * On start, turns the object once by a random amount per axis, relative to its current rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomRotateObj : MonoBehaviour
{
	public float xRotateMin;
	public float xRotateMax;
	public float yRotateMin;
	public float yRotateMax;
	public float zRotateMin;
	public float zRotateMax;

	public virtual void Start()
	{
		Vector3 v3;
		v3 = new Vector3(0, 0, 0);
		// An axis is skipped, so it turns by 0, when its max is 0 or equals its min. For example,
		// min 10 and max 10 leaves that axis unchanged.
		if( xRotateMax != 0 && xRotateMax != xRotateMin)
			v3.x = UnityEngine.Random.Range(xRotateMin, xRotateMax);

		if( yRotateMax != 0 && yRotateMax != yRotateMin)
			v3.y = UnityEngine.Random.Range(yRotateMin, yRotateMax);
		
		if ( zRotateMax != 0 && zRotateMax != zRotateMin)
			v3.z = UnityEngine.Random.Range(zRotateMin, zRotateMax);

		transform.Rotate(v3.x,v3.y,v3.z);
	}
}
