using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CombineDrawCall : MonoBehaviour
{
	//=== Local Params
	public List<Vector3>	listVerts 	= new List<Vector3>();
	public List<Color32>	listColor32s= new List<Color32>();
	public List<Vector2>	listUVs	= new List<Vector2>();	
	
	//=== Base
	public void Start ()
	{
		// Also returns a MeshFilter on this object itself; inactive children are skipped.
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}
}
