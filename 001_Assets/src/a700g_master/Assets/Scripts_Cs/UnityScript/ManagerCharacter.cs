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
		if (content == null)
		{
			content = Utility.CreatePrefab(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Prefab/UI/", MyDevice.DevicePath), "ContentCharacter"));
			content.transform.parent = transform;
			content.transform.localPosition = Vector3.zero;
			content.transform.localScale = Vector3.one;
			UIButtonMessage[] componentsInChildren = content.GetComponentsInChildren<UIButtonMessage>();
			for (int num = 0; num < componentsInChildren.Length; num = num + 1)
			{
				UIButtonMessage v = componentsInChildren[num];
				if (v.name.Contains("Back"))
				{
					v.target = gameObject;
					v.functionName = "OnBack";
					break;
				}
			}
		}
		ShowMiniCharacter();
	}
	
	public virtual ComponentCharacterInfoMini CreateComponentMini()
	{
		GameObject gameObject = (GameObject)Resources.Load("Prefab/UI/Component/ComponentCharacterMini", typeof(GameObject));
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(gameObject, Vector3.zero, Quaternion.identity);
		ComponentCharacterInfoMini componentCharacterInfoMini = (ComponentCharacterInfoMini)obj.GetComponent(typeof(ComponentCharacterInfoMini));
		componentCharacterInfoMini.dragPanel.draggablePanel = draggablePanel;
		componentCharacterInfoMini.transform.parent = uiTableMini.transform;
		componentCharacterInfoMini.transform.localPosition = Vector3.zero;
		componentCharacterInfoMini.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject = null;
		return componentCharacterInfoMini;
	}
	
	public virtual void ShowMiniCharacter()
	{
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
			int num = default(int);
			if (RuntimeServices.EqualityOperator(myCharacterInfo, null))
			{
				switch (tableCharacter.purchaseType)
				{
				case 0:
					num = 2;
					break;
				case 1:
					num = 0;
					break;
				case 2:
				case 3:
					if (MemberProfile.GetLastStage() >= tableCharacter.openStage)
					{
						num = 1;
					}
					break;
				}
			}
			else
			{
				num = myCharacterInfo.state;
			}
			hashMini[(object)tableCharacter.id] = (object)componentCharacterInfoMini;
		}
	}
	
	public virtual void OnBack(GameObject go)
	{
		for (int i = 0; i < backButtonControls.Length; i = i + 1)
		{
			GameObject gameObject = backButtonControls[i];
			gameObject.SetActive(false == gameObject.activeSelf);
		}
	}
	
	public virtual void Main()
	{
	}
}
