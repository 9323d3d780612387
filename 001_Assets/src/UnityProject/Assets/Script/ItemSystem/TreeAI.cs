/*
 * Empty MonoBehaviour with only an explicit parameterless constructor.
 */
using UnityEngine;

[System.Serializable]
public class TreeAI : MonoBehaviour
{
	public TreeAI(){}

	
}
