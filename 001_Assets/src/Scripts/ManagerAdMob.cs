/*
 * Declares a serializable Unity component class with no fields or methods.
 */
using UnityEngine;

[System.Serializable] 
public class ManagerAdMob : MonoBehaviour
{

}
