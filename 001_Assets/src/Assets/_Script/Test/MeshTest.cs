/*
 * The button logs the index, the local position and the world position of every vertex of the
 * first MeshFilter found on this object or its children.
 */
using UnityEngine;

[System.Serializable]
public class MeshTest : MonoBehaviour
{
	public MeshFilter meshfilter;
	
	public void Start ()
	{
		meshfilter = (MeshFilter)GetComponentInChildren(typeof(MeshFilter));
 
		
	}
	
	public void Update ()
	{
	
	}
	
	
	public void OnGUI ()
	{
		if(GUILayout.Button("Log verts"))
		{
			for(int i=0; i<meshfilter.mesh.vertexCount; i++)
			{
				// Mesh.vertices returns a new array copy on every access, so this line copies the
				// whole array once per vertex.
				Vector3 verts = meshfilter.mesh.vertices[i];		
				Debug.Log("index " + i);
				Debug.Log("verts " + verts);
				Debug.Log("pos " + transform.localToWorldMatrix.MultiplyPoint3x4(verts));
			}
		}		
	}
}
