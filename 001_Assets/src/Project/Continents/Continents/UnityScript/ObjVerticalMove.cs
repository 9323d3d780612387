/*
 * An empty component that only has a no-op Main method.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjVerticalMove : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
