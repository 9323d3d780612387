/*
 * Moves the object forward at one unit per second. After one second, a coroutine turns it once to
 * a random whole yaw from 0 to 179 degrees.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class zzDrawCallTest : MonoBehaviour
{

	// Use this for initialization
	public void Start ()
	{
		StartCoroutine_Auto(Test());
	}
	
	// Update is called once per frame
	public void Update ()
	{
		transform.position += Time.deltaTime * transform.forward;
	}
	
	public IEnumerator Test()
	{
		yield return new WaitForSeconds(1);
		int angle = Random.Range(0, 180);	
		Vector3 tempRotate = transform.localEulerAngles;
		tempRotate.y = angle;
		transform.localEulerAngles = tempRotate;
	}
}
