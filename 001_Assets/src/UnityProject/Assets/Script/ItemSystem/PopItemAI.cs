/*
 * Empty MonoBehaviour that Init_Item looks up on pop items.
 */
using UnityEngine;

[System.Serializable]
public class PopItemAI : MonoBehaviour
{
	public PopItemAI() {}
}
