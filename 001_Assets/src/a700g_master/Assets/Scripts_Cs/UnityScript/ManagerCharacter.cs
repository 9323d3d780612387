/*
 * Builds the character screen when its object is enabled. Awake publishes the instance,
 * initialises settings and reads the character table. The first OnEnable instantiates the content
 * prefab under this object and wires its first button whose name contains "Back" to OnBack. Each
 * enable then calls ShowMiniCharacter, which creates one mini entry per table row only while
 * hashMini is empty. OnBack flips the active state of the configured controls.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
[AddComponentMenu("Fantashooting/UI/Manager/Character")]
public class ManagerCharacter : MonoBehaviour
{
	
	[NonSerialized]
	public static ManagerCharacter self;
	
	public UITable uiTableMini;
	
	public UIDraggablePanel draggablePanel;
	
	public GameObject[] backButtonControls;
	
	/// <summary>
	/// Keyed by character id; because it is filled only when empty, entries are created once and
	/// later enables reuse them.
	/// </summary>
	public Hashtable hashMini;
	
	private GameObject content;
	
	public ManagerCharacter()
	{
		hashMini = new Hashtable();
	}
	
	public virtual void Awake()
	{
		self = this;
		MyGameSetting.Init();
		TableCharacter.Read();
	}
	
	public virtual void OnEnable()
	{
		// The content is created once and kept across disable and enable.
		if (content == null)
		{
			content = Utility.CreatePrefab(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Prefab/UI/", MyDevice.DevicePath), "ContentCharacter"));
			content.transform.parent = transform;
			content.transform.localPosition = Vector3.zero;
			content.transform.localScale = Vector3.one;
			UIButtonMessage[] buttons = content.GetComponentsInChildren<UIButtonMessage>();
			for (int i = 0; i < buttons.Length; i = i + 1)
			{
				UIButtonMessage button = buttons[i];
				// Only the first matching button is rewired; the loop stops there.
				if (button.name.Contains("Back"))
				{
					button.target = gameObject;
					button.functionName = "OnBack";
					break;
				}
			}
		}
		ShowMiniCharacter();
	}
	
	public virtual ComponentCharacterInfoMini CreateComponentMini()
	{
		GameObject prefab = (GameObject)Resources.Load("Prefab/UI/Component/ComponentCharacterMini", typeof(GameObject));
		// Each call creates a fresh instance under uiTableMini and shares the screen's draggable
		// panel, so it scrolls with the table.
		GameObject instance = (GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		ComponentCharacterInfoMini componentCharacterInfoMini = (ComponentCharacterInfoMini)instance.GetComponent(typeof(ComponentCharacterInfoMini));
		componentCharacterInfoMini.dragPanel.draggablePanel = draggablePanel;
		componentCharacterInfoMini.transform.parent = uiTableMini.transform;
		componentCharacterInfoMini.transform.localPosition = Vector3.zero;
		componentCharacterInfoMini.transform.localScale = new Vector3(1f, 1f, 1f);
		prefab = null;
		return componentCharacterInfoMini;
	}
	
	public virtual void ShowMiniCharacter()
	{
		// A non-empty table means the entries already exist, which prevents duplicates on
		// re-enable.
		if (hashMini.Count > 0)
		{
			return;
		}
		int index = 0;
		ComponentCharacterInfoMini componentCharacterInfoMini = null;
		for (index = 0; index < TableCharacter.list.Count; index++)
		{
			componentCharacterInfoMini = CreateComponentMini();
			TableCharacter tableCharacter = TableCharacter.list[index];
			MyCharacterInfo myCharacterInfo = MyCharacterInfo.GetData(tableCharacter.id);
			int state = default(int);
			if (RuntimeServices.EqualityOperator(myCharacterInfo, null))
			{
				switch (tableCharacter.purchaseType)
				{
				case 0:
					state = 2;
					break;
				case 1:
					state = 0;
					break;
				case 2:
				case 3:
					if (MemberProfile.GetLastStage() >= tableCharacter.openStage)
					{
						state = 1;
					}
					break;
				}
			}
			else
			{
				state = myCharacterInfo.state;
			}
			// A row whose id repeats replaces the earlier hash entry, and the earlier component
			// stays under the table.
			hashMini[(object)tableCharacter.id] = (object)componentCharacterInfoMini;
		}
	}
	
	public virtual void OnBack(GameObject go)
	{
		for (int i = 0; i < backButtonControls.Length; i = i + 1)
		{
			GameObject control = backButtonControls[i];
			// Each control is toggled independently, so controls that start in opposite states
			// swap.
			control.SetActive(false == control.activeSelf);
		}
	}
	
	public virtual void Main()
	{
	}
}
