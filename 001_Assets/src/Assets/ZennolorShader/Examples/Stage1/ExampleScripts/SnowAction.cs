/*
 * Moves one falling particle: Init places it at a spawn point shifted by the camera's x and z and
 * enables it. Update then drops it by Speed and drifts it sideways by SpeedX per second. Once it
 * reaches y -5, it disables itself and moves to z -100.
 */
using UnityEngine;

[System.Serializable]
public class SnowAction : MonoBehaviour 
{
	float Speed = 1;
	Transform thisTransform;
	float SpeedX = 1;
	
	void Start ()
	{
		enabled = false;
		thisTransform =transform;
		// Sideways drift is a random value between -5 and 5 units per second, picked once.
		SpeedX = Random.Range(5f, -5f);
	}
	
	public void Init (float speed, Vector3 rainpos, Vector3 camerapos) 
	{
		thisTransform =transform;
		thisTransform.position = rainpos;
		Speed = speed;
		thisTransform.position = new Vector3(thisTransform.position.x + camerapos.x, thisTransform.position.y, thisTransform.position.z);
		thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y, thisTransform.position.z + camerapos.z);	
		enabled = true;
	}
	
	void Update ()
	{
		if (thisTransform.position.y > -5)
		{
			thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y - Speed * Time.deltaTime, thisTransform.position.z);
			thisTransform.position = new Vector3(thisTransform.position.x + SpeedX * Time.deltaTime, thisTransform.position.y, thisTransform.position.z);
		}
		else
		{
			enabled = false;
			thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y, -100);
		}
	}
}
