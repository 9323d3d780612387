/*
 * Keeps named pools of pre-made, inactive prefab copies so callers can reuse objects instead of
 * creating them each time. Add_Pool builds a pool once per name and registers it in the shared
 * static list, Get_Pool finds it again by the name of its root object, and PoolInfo.Get_CanUse
 * hands out a free child or grows the pool by one. Release destroys every pool root and empties
 * the list, so pools must be added again afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PoolInfo
{
	public GameObject pool;
	public GameObject prefab_child;
	public List<Transform> list_child;

	public PoolInfo()
	{
		list_child = new List<Transform>();
	}

	/// <summary>
	/// Returns the first child whose own active flag is off. The returned child is still inactive,
	/// so the caller must activate it; otherwise the next call returns the same object. When every
	/// child is in use, one more copy is made under the pool root, recorded and returned.
	/// </summary>
	public virtual Transform Get_CanUse()
	{
		for (int i = 0; i < list_child.Count; i++)
			if (list_child[i].gameObject.activeSelf == false)
				return list_child[i];

		GameObject obj;
		Transform trans;

		trans = pool.transform;
		obj = (GameObject)MonoBehaviour.Instantiate(prefab_child, Vector3.zero, Quaternion.identity);
		obj.transform.parent = trans;
		obj.SetActive(false);
		list_child.Add(obj.transform);

		return obj.transform;
	}

	/// <summary>
	/// Destroying the pool root also removes every child parented under it, which is why only the
	/// list is cleared.
	/// </summary>
	public virtual void Release()
	{
		GameObject.Destroy(pool);
		prefab_child = null;
		list_child.Clear();
	}
}

[Serializable]
public class ManagerObjPool : MonoBehaviour
{
	[NonSerialized]
	public static List<PoolInfo> list_pool = new List<PoolInfo>();

	public static PoolInfo Get_Pool(string name)
	{
		for (int i = 0; i < list_pool.Count; i++)
			if (list_pool[i].pool.name == name)
				return list_pool[i];
		return null;
	}
	
	/// <summary>
	/// When a pool with this name already exists it is returned as is, and count and path are
	/// ignored. Otherwise the prefab is loaded from Resources at path and count inactive copies are
	/// placed under a new root at (0, 10, 0).
	/// </summary>
	public static PoolInfo Add_Pool(string name, int count,string path)
	{
		PoolInfo p;
		GameObject obj;
		Transform trans;
		
		p = Get_Pool(name);
		if (p == null)
		{
			trans = null;
			p = new PoolInfo();
			p.pool = new GameObject( name );
			p.pool.transform.position = new Vector3(0, 10, 0);
			trans = p.pool.transform;
			p.prefab_child = (GameObject)Resources.Load(path , typeof(GameObject));
			
			for ( int i = 0; i < count; i++)
			{
				obj = (GameObject)MonoBehaviour.Instantiate(p.prefab_child , new Vector3(0, 10, 0), Quaternion.identity);
				obj.transform.parent = trans;
				obj.SetActive(false);
				p.list_child.Add(obj.transform);
			}
			list_pool.Add(p);
		}
		return p;
	}
	
	public static void Release()
	{
		for(int i =0; i < list_pool.Count; i++)
			list_pool[i].Release();
		list_pool.Clear();
	}
}
