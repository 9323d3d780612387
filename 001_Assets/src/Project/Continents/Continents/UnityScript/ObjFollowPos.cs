/*
 * Copies a target's position every frame in LateUpdate, after Update movement; followTransform
 * must be assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjFollowPos : MonoBehaviour
{
    public Transform followTransform;

    public virtual void Main()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void LateUpdate()
    {
        transform.position = followTransform.position;
    }
}
