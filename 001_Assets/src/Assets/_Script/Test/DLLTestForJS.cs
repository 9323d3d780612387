using UnityEngine;

[System.Serializable]
public class DLLTestForJS : MonoBehaviour {

	// Use this for initialization
	public void Start ()
	{
		Debug.Log("DLLTestForJS start");
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}
}
