/*
 * MAXENEMY enum, whose two members both equal 5, plus a MonoBehaviour with empty methods.
 */
using UnityEngine;

[System.Serializable]
public enum MAXENEMY{
	solider = 5,sergeant = 5,
}
[System.Serializable]
public class OldGameResult : UnityEngine.MonoBehaviour{
	public OldGameResult(){
	}
	public virtual void Main(){
	}
}
