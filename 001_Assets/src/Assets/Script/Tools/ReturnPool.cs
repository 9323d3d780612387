/*
 * Puts a pooled object back under its owner when it is disabled. Init records the owner and
 * parents to it. Each later disable reparents the object to that owner and moves it to the owner's
 * origin, except after the application has begun quitting.
 */
using System;
using UnityEngine;

[Serializable]
public class ReturnPool : MonoBehaviour
{
	public Transform father;
	private bool bQuit;

	public virtual void Init(Transform father)
	{
		this.father = father;
		transform.parent = father;
	}

	public virtual void OnDestroy()
	{
	}

	public virtual void OnDisable()
	{
		if(!bQuit)
		{
			transform.parent = father;
			transform.localPosition = Vector3.zero;
		}
	}

	public virtual void OnEnable()
	{
	}

    public virtual void OnApplicationQuit()
	{
		bQuit = true;
		Debug.Log("quit");
	}
}
