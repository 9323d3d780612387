/*
 * The button sets every vertex colour to red on all meshes under the first object in gos. It does
 * nothing when gos is empty.
 */
using UnityEngine;

[System.Serializable]
public class TextureTest : MonoBehaviour
{
	public GameObject[] gos;
		
	public void Start ()
	{
	}
	
	public void Update ()
	{
	}
	
	public void OnGUI ()
	{
		if(GUILayout.Button("change go color"))
		{
			if(gos.Length == 0)
				return;
			
			
			MeshFilter[] meshFilter = gos[0].GetComponentsInChildren<MeshFilter>();	
			
			for(int j=0; j<meshFilter.Length; j++)
			{
				// MeshFilter.mesh gives this object its own mesh instance, so the colours do not
				// change the shared mesh asset.
				Mesh mesh = meshFilter[j].mesh;
				
				Vector3[] verts = mesh.vertices;				
				
				Color[] color = new Color[verts.Length];
			
				for(int i=0; i<color.Length; i++)
					color[i] = new Color(1, 0, 0);				
						
				mesh.colors = color;
			}
		}
	}
}
