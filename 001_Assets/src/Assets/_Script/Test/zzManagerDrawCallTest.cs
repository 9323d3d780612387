/*
 * Each button press creates a new CombineManager holding 10 moving copies of go, then adds
 * CombineChildren to that manager with triangle strips turned off.
 */
using UnityEngine;

[System.Serializable]
public class zzManagerDrawCallTest : MonoBehaviour {
	
	public GameObject go = null;
	
	public void OnGUI ()
	{
		if(GUILayout.Button("Create"))
		{		
			GameObject goManager = new GameObject("CombineManager");
			goManager.transform.position = Vector3.zero;
			
			
			for(int i=0; i<10; i++)
			{
				// Every copy is placed at the origin with no rotation, and each gets its own
				// zzDrawCallTest.
				GameObject goTemp = (GameObject)Object.Instantiate(go, Vector3.zero, Quaternion.identity);
				goTemp.AddComponent(typeof(zzDrawCallTest));
				goTemp.transform.parent = goManager.transform;
			}
			
			CombineChildren combineChildren = (CombineChildren)goManager.AddComponent(typeof(CombineChildren));		
			combineChildren.generateTriangleStrips = false;
		}	
	}


}
