using System;
using UnityEngine;

// Keeps its object on another one (and, with bAngles, turned the same way).
[Serializable]
public class FollowArea : MonoBehaviour
{
	public Transform follow;
	public bool bAngles = true;

	public virtual void LateUpdate()
	{
		if (follow == null)
			return;
		transform.position = follow.position;
		if (bAngles)
			transform.rotation = follow.rotation;
	}
}
