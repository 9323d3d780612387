/*
 * On start, gives each enabled Euler axis of the object a random whole-degree angle and keeps the
 * other axes as they were.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomRotateInStart : MonoBehaviour
{
	public bool XEnable;
	public bool YEnable;
	public bool ZEnable;

	public virtual void Start()
	{
		int rotateX;
		int rotateY;
		int rotateZ;
		
		if(XEnable)
		{
    		// The int overload of Random.Range excludes the maximum, so angles run from 0 to 359.
    		rotateX = UnityEngine.Random.Range(0, 360);
    		transform.eulerAngles = new Vector3(rotateX,transform.eulerAngles.y  ,transform.eulerAngles.z  );
		}
		
		if(YEnable)
		{
    		rotateY  = UnityEngine.Random.Range(0, 360);
    		transform.eulerAngles  = new Vector3(transform.eulerAngles.x  ,rotateY,transform.eulerAngles.z  );
		}
		if(ZEnable)
		{
    		rotateZ = UnityEngine.Random.Range(0, 360);
    		transform.eulerAngles = new Vector3(transform.eulerAngles.x  ,transform.eulerAngles.y ,rotateZ );
		}
	}
}
