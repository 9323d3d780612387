/*
 * Three static tables keyed by bundle name hold the shared state: tableBundle the live bundles,
 * tableBytes the raw bytes kept from packs, and tableUse how many loads still hold each bundle.
 * Every load goes through FetchAB, which rebuilds a live bundle from kept bytes or the cache file
 * when none is live. LoadUseBytes raises the use counts and UnLoadAsset lowers them, so a bundle
 * unloads only when both are called with the same name and dependency list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Asset bundles: Set downloads a bundle through WWW; TransformAssetToByte keeps the bundles a downloaded pack
// holds as bytes (in memory and in the cache folder, so the next start needs no download); LoadUseBytes loads
// a kept bundle with its dependencies and gives its asset; UnLoadAsset lets go of what nothing uses any more.
[Serializable]
public class MyAssetBundle : MonoBehaviour
{
	public delegate void onAssetBundleLoadFinished(string abName);

	[NonSerialized]
	public static WWW wwwCurrent;
	[NonSerialized]
	private static MyAssetBundle self;
	[NonSerialized]
	private static Hashtable tableBundle = new Hashtable();
	[NonSerialized]
	private static Hashtable tableBytes = new Hashtable();
	[NonSerialized]
	private static Hashtable tableUse = new Hashtable();

	/// <summary>
	/// TransformAssetToByte writes here and FetchAB reads here, so both must use this same path.
	/// </summary>
	private static string CachePath(string name)
	{
		return Path.Combine(Path.Combine(Application.persistentDataPath, "AssetBundle"), name);
	}

	public static void Set(string name, string path, int version, object userData, onAssetBundleLoadFinished callback)
	{
		if (self == null)
		{
			self = new GameObject("MyAssetBundle").AddComponent<MyAssetBundle>();
			DontDestroyOnLoad(self.gameObject);
		}
		// The coroutine runs on the one hidden object made here, which is kept across scene loads.
		self.StartCoroutine(self.DownLoad(name, path, callback));
	}

	public virtual IEnumerator DownLoad(string name, string path, onAssetBundleLoadFinished callback)
	{
		WWW www = new WWW(path);
		wwwCurrent = www;
		yield return www;
		if (www.error != null)
			Debug.LogWarning("*MyAssetBundle DownLoad error - " + path + " : " + www.error);
		else
			tableBundle[name] = www.assetBundle;
		// A later Set may have replaced wwwCurrent while this download waited, so only the current
		// one clears it. The callback runs even on error, with nothing added to tableBundle.
		if (wwwCurrent == www)
			wwwCurrent = null;
		if (callback != null)
			callback(name);
	}

	// Keeps a bundle that a pack holds (a text asset of the bundle's bytes) under the asset's name.
	public static void TransformAssetToByte(UnityEngine.Object asset)
	{
		TextAsset text = asset as TextAsset;
		if (text == null)
			return;
		tableBytes[text.name] = text.bytes;
		Directory.CreateDirectory(Path.GetDirectoryName(CachePath(text.name)));
		File.WriteAllBytes(CachePath(text.name), text.bytes);
	}

	public static AssetBundle FetchAB(string name)
	{
		// The lookup order is the live bundle, then the bytes in memory, then the cache file. A
		// bundle made from bytes is stored in tableBundle, so the next call skips the bytes.
		AssetBundle ab = tableBundle[name] as AssetBundle;
		if (ab != null)
			return ab;
		byte[] bytes = tableBytes[name] as byte[];
		if (bytes == null && File.Exists(CachePath(name)))
			bytes = File.ReadAllBytes(CachePath(name));
		if (bytes == null)
			return null;
		ab = AssetBundle.CreateFromMemoryImmediate(bytes);
		ab.name = name;
		tableBundle[name] = ab;
		return ab;
	}

	public static T Load<T>(string name, string assetName) where T : UnityEngine.Object
	{
		AssetBundle ab = FetchAB(name);
		return ab == null ? null : ab.Load(assetName, typeof(T)) as T;
	}

	public static object[] LoadAll(string name)
	{
		AssetBundle ab = FetchAB(name);
		return ab == null ? null : ab.LoadAll();
	}

	public static T LoadUseBytes<T>(string name, string[] depends) where T : UnityEngine.Object
	{
		if (depends != null)
		{
			for (int i = 0; i < depends.Length; i++)
			{
				// Dependencies are fetched first so that their bundles are live before the main
				// bundle loads; each one found gains a use.
				if (FetchAB(depends[i]) != null)
					Use(depends[i], 1);
			}
		}
		AssetBundle ab = FetchAB(name);
		if (ab == null)
		{
			Debug.LogWarning("*MyAssetBundle LoadUseBytes warning - no assetbundle [ " + name + " ]");
			return null;
		}
		Use(name, 1);
		UnityEngine.Object[] assets = ab.LoadAll(typeof(T));
		return assets.Length > 0 ? (T)assets[0] : null;
	}

	public static void UnLoadAsset(string name, string[] depends, bool unloadAllLoadedObjects)
	{
		Release(name, unloadAllLoadedObjects);
		if (depends != null)
		{
			for (int i = 0; i < depends.Length; i++)
				Release(depends[i], unloadAllLoadedObjects);
		}
	}

	private static void Use(string name, int count)
	{
		tableUse[name] = (tableUse.ContainsKey(name) ? (int)tableUse[name] : 0) + count;
	}

	private static void Release(string name, bool unloadAllLoadedObjects)
	{
		// When the count reaches zero or below, the bundle is unloaded and forgotten. Its bytes
		// stay in tableBytes, so FetchAB can make it again later.
		Use(name, -1);
		if ((int)tableUse[name] > 0)
			return;
		tableUse.Remove(name);
		AssetBundle ab = tableBundle[name] as AssetBundle;
		if (ab != null)
			ab.Unload(unloadAllLoadedObjects);
		tableBundle.Remove(name);
	}
}
