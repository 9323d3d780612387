/*
 * An empty MonoBehaviour component whose Main method does nothing.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class ManagerCall : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
