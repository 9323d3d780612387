/*
 * Component whose Start and Update callbacks hold no statements, so attaching it changes nothing
 * at runtime.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;


[Serializable]
public class ManagerCamera : MonoBehaviour
{
	public ManagerCamera() {}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
