/*
 * Keeps a static handle to the adventure screen and shares stage data through a static list. Each
 * time the screen is enabled it shows the strength readout and, on the first enable only, creates
 * its content panel from a device-specific prefab. When it is disabled it shows the gold and gem
 * readouts instead.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;


[Serializable]
[AddComponentMenu("Fantashooting/UI/Manager/Adventure")]
public class ManagerAdventure : MonoBehaviour
{
	[NonSerialized]
	public static ManagerAdventure self;

	[NonSerialized]
	public static List<StageData> listSD = new List<StageData>();

	public Transform parentSelect;

	public UIDraggableCamera draggableCamera;

	public GameObject[] startButtonControls;

	[HideInInspector]
	public ContentAdventure content;

	public virtual void Awake()
	{
		self = this;
	}

	public virtual void Start()
	{
	}

	public virtual void OnEnable()
	{
		UIResourcesInfo.self.DisplayStrength(true);
		// The null check builds the prefab once and reuses it on later enables. The panel is
		// parented to this object, then its local position and scale are reset so it sits at this
		// object's origin at unit size.
		if( content == null) {
			GameObject gameObject = Utility.CreatePrefab(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Prefab/UI/", MyDevice.DevicePath), "ContentAdventure"));
			content = (ContentAdventure)gameObject.GetComponent(typeof(ContentAdventure));
			content.transform.parent = this.transform;
			content.transform.localPosition = Vector3.zero;
			content.transform.localScale = Vector3.one;
		}
	}

	public virtual void OnDisable()
	{
		UIResourcesInfo.self.DisplayGold(true);
		UIResourcesInfo.self.DisplayGem(true);
	}

	public virtual void SetStageData()
	{
		for( int i = 0; i < listSD.Count; i++) {
			ComponentStageInfo componentStageInfo = ComponentStageInfo.table[listSD[i].stageID] as ComponentStageInfo;
			if( ((bool)componentStageInfo)) {
			}
		}
	}

	public virtual void OnStartAdventure(GameObject go)
	{
	}
}
