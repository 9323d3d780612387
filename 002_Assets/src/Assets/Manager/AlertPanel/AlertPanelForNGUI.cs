/*
 * Shows reusable NGUI alert panels. Show looks up a panel by id in the static table, or loads and
 * instantiates the prefab and registers it under its UID, then fills the title, content and
 * buttons. SetButton clones the template button once per label and routes each click to OnClick.
 * OnClick reads the index back from the button's name, calls the stored callback and hides the
 * panel, so a later Show with the returned id reuses it.
 */
using UnityEngine;
using System.Collections;

// AlertPanelForNGUI has hash_table, you can call Get to get component easily
public class AlertPanelForNGUI : MonoBehaviour {
	public delegate void ButtonDelegateInt(int index);
	
	public GameObject goButton;
	public Transform tranMask;
	public UISprite spritePanel;
	public UILabel labelTitle;
	public UILabel labelContent;
	public UITable tableButton;
	public ButtonDelegateInt onClick;
	
	private UILabel[] labelButton;
	private int mUID = -1;
	
	/// <summary>
	/// mUID is never changed from -1 in this class, so UID is always the object's hash code.
	/// </summary>
	public int UID { get { return (mUID == -1) ? GetHashCode() : mUID; } }
	
	private static Hashtable all = new Hashtable();
	
	void Start() {
		Vector3 scale = tranMask.localScale;
		// Grows the mask to at least the screen size in each axis and never shrinks it.
		if (scale.x < Screen.width) scale.x = Screen.width;
		if (scale.y < Screen.height) scale.y = Screen.height;
		tranMask.localScale = scale;
	}
	
	void SetButton(string[] buttons, ButtonDelegateInt callBackFunc) {
		onClick = callBackFunc;
		// Walks backwards so removals cannot skip children. Each child is detached first because
		// Destroy only takes effect at the end of the frame.
		for (int c = tableButton.transform.childCount - 1; c >= 0; c--) {
			Transform child = tableButton.transform.GetChild(c);
			if (child.name.StartsWith("Button#")) {
				child.parent = null;
				Destroy(child.gameObject);
			}
		}
		labelButton = new UILabel[buttons.Length];
		for (int i = 0; i < buttons.Length; i++) {
			GameObject instance = (GameObject)Instantiate(goButton);
			// OnClick parses this suffix, so "Button#2" reports index 2.
			instance.name = "Button#" + i;
			instance.transform.parent = tableButton.transform;
			instance.transform.localScale = Vector3.one;
			instance.transform.localPosition = Vector3.zero;
			instance.SetActive(true);
			UIButtonMessage button = instance.GetComponent<UIButtonMessage>();
			button.target = gameObject;
			button.functionName = "OnClick";
			labelButton[i] = instance.GetComponentInChildren<UILabel>();
			labelButton[i].text = buttons[i];
		}
		tableButton.repositionNow = true;
	}
	
	public void OnClick(GameObject go) {
		string[] array = go.name.Split('#');
		if (array.Length > 1) {
			// A name without '#' skips the callback, but the panel is still hidden.
			int index = int.Parse(array[1]);
			if (onClick != null) onClick(index);
		}
		gameObject.SetActive(false);
	}
	
	public static AlertPanelForNGUI Get(int id) {
		return (AlertPanelForNGUI)all[id];
	}
	
	public static int Show(int id, string title, string content, string[] buttons, Transform parent, ButtonDelegateInt callbackFunc) {
		AlertPanelForNGUI component = Get(id);
		if (component == null) {
			GameObject goPrefab = (GameObject)Resources.Load("Prefab/UI/Component/ComAlertPanel", typeof(GameObject));
			GameObject instance = (GameObject)Instantiate(goPrefab, Vector3.zero, Quaternion.identity);
			component = instance.GetComponent<AlertPanelForNGUI>();
			all[component.UID] = component;
		}
		if (component == null) {
			Debug.Log("*AlertPanelForNGUI show fail - can't get Component");
			return -1;
		}
		if ((bool)parent) {
			Transform thisTransform = component.transform;
			thisTransform.parent = parent;
			thisTransform.localScale = Vector3.one;
			thisTransform.localPosition = new Vector3(0, 0, -200);
		}
		component.labelTitle.text = title;
		component.labelContent.text = content;
		component.SetButton(buttons, callbackFunc);
		component.gameObject.SetActive(true);
		return component.UID;
	}
}
