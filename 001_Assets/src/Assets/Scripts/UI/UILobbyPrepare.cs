/*
 * An empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;

[System.Serializable]
public class UILobbyPrepare : MonoBehaviour
{
}
