/*
 * Turns asset names into prefixed bundle file names, loads them through MyAssetBundle with
 * dependency lists taken from hashDepend, and usually instantiates the result. SetAssetDepend must
 * run before most loaders. They cast hashDepend[fileName] to List<string> and call ToArray, so a
 * file name missing from the table ends in a NullReferenceException. Effects, roles and bullets
 * keep their loaded prefab in a static table keyed by the caller's name, and each matching UnLoad
 * method rebuilds the file names from those keys, unloads them and clears the table. SetPackList
 * works out which patch packs come after the last recorded update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


[Serializable]
public class GameAssetLoad : MonoBehaviour
{
    [NonSerialized]
    public static XmlDocument xd;
    [NonSerialized]
    public static List<string> listPack = new List<string>();
    /// <summary>
    /// Maps a bundle file name to the file names it depends on. SetAssetDepend replaces each entry
    /// whole rather than merging.
    /// </summary>
    [NonSerialized]
    public static Hashtable hashDepend = new Hashtable();
    /// <summary>
    /// Keys are names as the caller passed them, not lowercased. UnLoadEffect lowercases them when
    /// rebuilding file names.
    /// </summary>
    [NonSerialized]
    public static Hashtable htEffectPrefab = new Hashtable();
    [NonSerialized]
    public static Hashtable htRolePrefab = new Hashtable();
    [NonSerialized]
    public static Hashtable htAmoPrefab = new Hashtable();
    /// <summary>
    /// Rebuilds listPack with every pack listed after the one returned by
    /// GameSaveLoad.LoadLastUpdate, and returns true if any remain. With children a, b, c and a
    /// last update of "pack_b", the result is ["pack_c"].
    /// </summary>
    public static bool SetPackList(String s)
    {
        listPack.Clear();
        string strLastUpdate = GameSaveLoad.LoadLastUpdate();
        MyXml mx = MyXml.LoadFromString("patch", s);
        XmlElement xeRoot = mx.GetElement("patch");

        // Stays 0 when the last update matches no child, so every pack is listed.
        int iStartIndex = 0;
        for (int i = 0; i < xeRoot.ChildNodes.Count; i++)
        {
            if (strLastUpdate.Equals("pack_" + xeRoot.ChildNodes[i].Name))
            {
                // The +1 skips the pack that was already applied.
                iStartIndex = i + 1;
                break;
            }
        }
        for (int i = iStartIndex; i < xeRoot.ChildNodes.Count; i++)
        {
            listPack.Add("pack_" + xeRoot.ChildNodes[i].Name);
        }
        return listPack.Count > 0;
    }
    /// <summary>
    /// Each child of the depend root names one bundle in its name attribute, and that child's own
    /// elements name its dependencies. Every child node is cast to XmlElement, so a text or comment
    /// node at either level throws an InvalidCastException.
    /// </summary>
    public static void SetAssetDepend(String s)
    {
        MyXml mx = MyXml.LoadFromString("depend", s);
        XmlElement xeRoot = mx.GetElement("depend");

        for (int i = 0; i < xeRoot.ChildNodes.Count; i++)
        {            
            List<string> depends = new List<string>();
            XmlElement xeChild = (XmlElement)xeRoot.ChildNodes[i];
            for (int j = 0; j < xeRoot.ChildNodes[i].ChildNodes.Count; j++)
            {
                XmlElement xeDepend = (XmlElement)xeRoot.ChildNodes[i].ChildNodes[j];
                depends.Add(xeDepend.GetAttribute("name"));
            }
            hashDepend[(xeChild.GetAttribute("name"))] = depends;
        }
    }
	/// <summary>
	/// Defaults to instantiating the loaded prefab.
	/// </summary>
	public static GameObject LoadUI(string name, bool checkDevice = false)
	{
		return LoadUI(name, checkDevice, true);
	}
	public static GameObject LoadUI(string name, bool checkDevice, bool isInstance)
	{
		string fileName = string.Empty;
		string deviceName = string.Empty;
		GameObject bundle = null;
        GameObject prefab = null;

		// Only the name is lowercased. The device part keeps its case, so "Bag" without a device
		// check becomes "ui_Common_bag".
		deviceName = !checkDevice ? "Common" : MyDevice.deviceName;
		fileName = "ui_" + deviceName + "_" + name.ToLower();
        
		bundle = MyAssetBundle.LoadUseBytes<GameObject>(fileName, ((List<string>)(hashDepend[fileName])).ToArray());		
        prefab = bundle;
		// With isInstance false the loaded asset itself is returned. A null or destroyed bundle
		// yields null either way, through Unity's object-to-bool test.
		if (isInstance && bundle)
			prefab = (GameObject)GameObject.Instantiate(bundle, Vector3.zero, Quaternion.identity);
        return prefab;
    }
    public static GameObject LoadMap(string name)
    {
        string afiles = string.Empty;
        GameObject bundle = null;
		// Unlike most loaders, the map name is not lowercased, so UnLoadMap needs the same casing
		// to rebuild the same file name.
		afiles = "map_" + MyDevice.deviceName + "_" + name;
		bundle = MyAssetBundle.LoadUseBytes<GameObject>(afiles, ((List<string>)(hashDepend[afiles])).ToArray());		
        GameObject prefab = null;
        if (bundle)
            prefab = (GameObject)GameObject.Instantiate(bundle, Vector3.zero, Quaternion.identity);
        bundle = null;
        return prefab;
    }
    public static void UnLoadMap(string name)
    {		
		name = "map_" + MyDevice.deviceName + "_" + name;
		MyAssetBundle.UnLoadAsset(name, ((List<string>)(hashDepend[name])).ToArray(), true);
    }

    /// <summary>
    /// Fetches the bundle and returns its mainAsset instead of going through LoadUseBytes, and
    /// looks up no dependencies. It returns null if no bundle comes back.
    /// </summary>
    public static UnityEngine.Object LoadFont(string name)
    {
        string fileName = string.Empty;
        fileName = "font_" + name.ToLower();
        AssetBundle ab = MyAssetBundle.FetchAB(fileName);
        return ab == null ? null : ab.mainAsset;
    }
	
	/// <summary>
	/// Takes the dependency list from the caller instead of hashDepend, so it also works for
	/// atlases that have no table entry.
	/// </summary>
	public static GameObject LoadAtlas(string name, string[] depends)
	{
        string fileName = string.Empty;
        fileName = "atlas_" + name.ToLower();
		return MyAssetBundle.LoadUseBytes<GameObject>(fileName, depends);		
	}
	public static GameObject LoadAtlas(string name)
    {
        string fileName = string.Empty;
        fileName = "atlas_" + name.ToLower();		
		return MyAssetBundle.LoadUseBytes<GameObject>(fileName, ((List<string>)(hashDepend[fileName])).ToArray());		
    }
    /// <summary>
    /// Unloads both the atlas bundle and its "atlas_mat_" bundle, passing no dependency list.
    /// </summary>
    public static void UnLoadAtlas(string name)
    {				
		string n1 = "atlas_" + name.ToLower();
		string n2 = "atlas_mat_" + name.ToLower();
		MyAssetBundle.UnLoadAsset(n1, null, true);
		MyAssetBundle.UnLoadAsset(n2, null, true);
    }
    public static Texture2D LoadTexture(string name)
    {
        string fileName = string.Empty;
        fileName = "tex_" + name.ToLower();		
		// Textures, like audio, load with null dependencies, so they need no hashDepend entry.
		return MyAssetBundle.LoadUseBytes<Texture2D>(fileName, null);		
    }

    public static GameObject LoadEffect(string name)
    {
        string fileName = string.Empty;
        // A cached null counts as a miss, so a failed load is retried on the next call.
        GameObject bundle = (GameObject)htEffectPrefab[name];
        if (bundle == null)
        {
            // No separator follows "eff_fx", so "Fire" becomes "eff_fxfire".
            fileName = "eff_fx" + name.ToLower();
            bundle = MyAssetBundle.LoadUseBytes<GameObject>(fileName, ((List<string>)(hashDepend[fileName])).ToArray());
            // The entry is stored even when it is null, so the key still appears in UnLoadEffect's
            // pass.
            htEffectPrefab[name] = bundle;
        }
        GameObject prefab = null;
        if (bundle != null)
            prefab = (GameObject)GameObject.Instantiate(bundle, Vector3.zero, Quaternion.identity);
        bundle = null;
        return prefab;
    }
    public static void UnLoadEffect()
    {
        string fileName;
        foreach (DictionaryEntry itm in htEffectPrefab)
        {
            fileName = "eff_fx" + itm.Key.ToString().ToLower();
			MyAssetBundle.UnLoadAsset(fileName, ((List<string>)(hashDepend[fileName])).ToArray(), true);
        }
        htEffectPrefab.Clear();
    }
    public static GameObject LoadRolePrefab(string name)
    {
        string fileName = string.Empty;
        GameObject bundle = null;
        fileName = "role_" + name.ToLower();                
		bundle = MyAssetBundle.LoadUseBytes<GameObject>(fileName, ((List<string>)(hashDepend[fileName])).ToArray());		
        // Always loads and overwrites the cache entry. LoadRole is the path that checks the cache
        // first.
        htRolePrefab[name] = bundle;
        return bundle;
    }
    public static GameObject LoadRole(string name)
    {
        GameObject bundle = (GameObject)htRolePrefab[name];
        if (bundle == null)
            bundle = LoadRolePrefab(name);
        GameObject prefab = null;
        if (bundle != null)
            prefab = (GameObject)GameObject.Instantiate(bundle, Vector3.zero, Quaternion.identity);
        bundle = null;
        return prefab;
    }
    public static void UnLoadRole()
    {
        string fileName;
        foreach (DictionaryEntry itm in htRolePrefab)
        {
            fileName = "role_" + itm.Key.ToString().ToLower();
			MyAssetBundle.UnLoadAsset(fileName, ((List<string>)(hashDepend[fileName])).ToArray(), true);            
        }
        htRolePrefab.Clear();
    }

    /// <summary>
    /// Weapons are not cached, so every call goes through LoadUseBytes again.
    /// </summary>
    public static GameObject LoadWeapon(string name)
    {
        string fileName = string.Empty;
        GameObject bundle = null;
        fileName = "wpn_" + name.ToLower();		
		bundle = MyAssetBundle.LoadUseBytes<GameObject>(fileName, ((List<string>)(hashDepend[fileName])).ToArray());		
        GameObject prefab = null;
        if (bundle)
            prefab = (GameObject)GameObject.Instantiate(bundle, Vector3.zero, Quaternion.identity);
        bundle = null; 
        return prefab;
    }

    public static GameObject LoadBullet(string name, Vector3 pos)
    {
        string fileName = string.Empty;

        // Shares the cache pattern of LoadEffect, but spawns the copy at pos instead of the
        // origin.
        GameObject bundle = (GameObject)htAmoPrefab[name];
        if (bundle == null)
        {
            fileName = "amo_" + name.ToLower();
			bundle = MyAssetBundle.LoadUseBytes<GameObject>(fileName, ((List<string>)(hashDepend[fileName])).ToArray());			
            htAmoPrefab[name] = bundle;
        }
        GameObject prefab = null;
        if (bundle)
            prefab = (GameObject)GameObject.Instantiate(bundle, pos, Quaternion.identity);
        bundle = null;
        return prefab;
    }
    public static void UnLoadBullet()
    {
        string fileName;
        foreach (DictionaryEntry itm in htAmoPrefab)
        {
            fileName = "amo_" + itm.Key.ToString().ToLower();
			MyAssetBundle.UnLoadAsset(fileName, ((List<string>)(hashDepend[fileName])).ToArray(), true);
        }
        htAmoPrefab.Clear();
    }

    public static AudioClip LoadAudio(string type, string name, string extension)
    {
        string fileName = string.Empty;
        // The type becomes the lowercased prefix, so "Sfx" and "Hit" give "sfx_hit".
        fileName = type.ToLower() + "_" + name.ToLower();
		return MyAssetBundle.LoadUseBytes<AudioClip>(fileName, null);		
    }
    public static GameObject LoadItemPrefab(string name)
    {
        string fileName = string.Empty;
        GameObject bundle = null;
        fileName = "item_" + name.ToLower();
		bundle = MyAssetBundle.LoadUseBytes<GameObject>(fileName, ((List<string>)(hashDepend[fileName])).ToArray());		
        return bundle;
    }
    /// <summary>
    /// The array always has count slots. If the prefab fails to load, every slot stays null.
    /// </summary>
    public static GameObject[] LoadItem(string name, int count)
    {
        GameObject bundle = LoadItemPrefab(name);
        GameObject[] prefab = new GameObject[count];
        if (bundle)
        {
            for (int n = 0; n < count; n++)
            {
            
                prefab[n] = (GameObject)GameObject.Instantiate(bundle, Vector3.zero, Quaternion.identity);                
            }
        }
        bundle = null;
        return prefab;
    }

    /// <summary>
    /// Item prefabs are not cached, so each call loads through LoadItemPrefab again.
    /// </summary>
    public static GameObject LoadItem(string name, Vector3 pos)
    {
        GameObject bundle = LoadItemPrefab(name);
        GameObject prefab = null;
        if (bundle)
            prefab = (GameObject)GameObject.Instantiate(bundle, pos, Quaternion.identity);
        return prefab;
    }
}
