/*
 * Turns the object to a random heading, sets a 0.5 child-delay timer, and on Start collects its
 * direct children into childs before starting that timer.
 */
using UnityEngine;


[System.Serializable]
public class MushroomsAI : MonoBehaviour
{
	public Transform[] childs;
	public MYTIME mytime_childdelay = new MYTIME();
	public int create_index;
	
	
	


	
	public virtual void Awake()
	{
		// Integer Random.Range excludes the maximum, so the yaw is a whole degree from 0 to 359.
		transform.eulerAngles = new Vector3(0, Random.Range(0, 360),0);
		mytime_childdelay.Set_Block(0.5f);
	}
	
	public virtual void Start()
	{
		childs = new Transform[transform.childCount];
		int i = 0;
		foreach(Transform iter in transform)
			childs[i++] = iter;
		mytime_childdelay.Start();
	}
	
	
	public virtual void Update()
	{
	}
}
