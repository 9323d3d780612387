/*
 * Loads each named notification UI prefab once, keeps its AutoItemNote component in tableNote
 * under that name, and re-parents that same instance on every later request. Each placement puts
 * it at the parent's local origin with z at -60 and unit scale. The three Create wrappers only fix
 * the prefab name, and GetNotification reads the table without loading anything.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class FSNotificationCenter : MonoBehaviour
{
	[System.NonSerialized]
	public static Hashtable tableNote = new Hashtable();

	public static AutoItemNote CreateNotification(string name, Transform parent)
	{
		Transform trans = null;

		// Unity's null check on the component is also true for a destroyed object, so a
		// notification destroyed along with an old parent is loaded again.
		if ((tableNote[name] as AutoItemNote) == null)
		{
			GameObject _go = GameAssetLoad.LoadUI(name, false);
			AutoItemNote _item = (_go.GetComponent(typeof(AutoItemNote)) as AutoItemNote);
			tableNote[name] = _item;
			trans = _go.transform;
		}
		else
		{
			trans = (tableNote[name] as AutoItemNote).transform;
		}

		trans.parent = parent;
		trans.localPosition = Vector3.zero;
		int z = -60;
		Vector3 pos = trans.localPosition;
		pos.z = z;
		Vector3 _view = pos;
		trans.localPosition = _view;
		trans.localScale = Vector3.one;

		return (tableNote[name] as AutoItemNote);
	}

	public static AutoItemNote CreateLobbyNotification(Transform parent)
	{
		return CreateNotification("ComNotificationLobby", parent);
	}

	public static AutoItemNote CreateAutoUseNotification(Transform parent)
	{
		return CreateNotification("ComNotificationAutoUse", parent);
	}

	public static AutoItemNote CreateTraitNotification(Transform parent)
	{
		return CreateNotification("ComNotificationTrait", parent);
	}

	/// <summary>
	/// Returns null if the name has never been created.
	/// </summary>
	public static AutoItemNote GetNotification(string name)
	{
		return (tableNote[name] as AutoItemNote);
	}

	public virtual void Main()
	{
	}
}
