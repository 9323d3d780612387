/*
 * Static helpers for making prefab copies from Resources, finding a named descendant depth first,
 * destroying objects, building colors from 0 to 255 channels and writing times as text.
 */
using System;
using UnityEngine;

public class Utility
{
	public static GameObject CreatePrefabUseResources(string path)
	{
		UnityEngine.Object prefab = Resources.Load(path, typeof(GameObject));
		// A missing prefab gives null rather than a failed cast or an empty copy.
		return prefab == null ? null : (GameObject)UnityEngine.Object.Instantiate(prefab);
	}

	public static GameObject CreatePrefab(string path)
	{
		return CreatePrefabUseResources(path);
	}

	// A descendant of go by name, inactive ones included.
	public static GameObject Find_ChildGameObject(GameObject go, string name)
	{
		// Depth first: a child's whole subtree is searched before its next sibling, so the first
		// match in that order wins.
		foreach (Transform child in go.transform)
		{
			if (child.name == name)
				return child.gameObject;
			GameObject found = Find_ChildGameObject(child.gameObject, name);
			if (found != null)
				return found;
		}
		return null;
	}

	public static void DestroyGameObject(GameObject go)
	{
		UnityEngine.Object.Destroy(go);
	}

	public static Color FetchColor(int r, int g, int b)
	{
		// Each channel goes from 0 to 255 down to 0 to 1, e.g. 255 gives 1 and 128 about 0.502,
		// while alpha stays 1.
		return new Color(r / 255f, g / 255f, b / 255f);
	}

	// "y/M/d/H/m/s", as GameSaveLoad reads the times back.
	public static string DateTimeToString(DateTime time)
	{
		// No field is zero padded, so month 3, hour 9 and minute 7 come out as 3, 9 and 7.
		return time.Year + "/" + time.Month + "/" + time.Day + "/" + time.Hour + "/" + time.Minute + "/" + time.Second;
	}
}
