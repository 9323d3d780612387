using System;
using UnityEngine;

[Serializable]
public class ReadFile : MonoBehaviour
{
	/// <summary>
	/// Removes the last five characters of the data path, cuts back to the last slash and adds
	/// "/Documents/". For example, "/a/b/App.app/Data" becomes "/a/b/Documents/".
	/// </summary>
	public static string DocumentsPath()
	{
 		string pre = UnityEngine.Application.dataPath.Substring(0,UnityEngine.Application.dataPath.Length -5);
        pre = pre.Substring(0,pre.LastIndexOf("/"));
 
        return pre + "/Documents/";
	}
}
