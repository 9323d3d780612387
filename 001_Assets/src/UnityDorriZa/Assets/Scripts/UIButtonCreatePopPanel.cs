/*
 * Opens a pop panel on the NGUI press, release, click or double-click message chosen by trigger,
 * which defaults to click.
 */
using System;
using UnityEngine;

[Serializable]
public class UIButtonCreatePopPanel : MonoBehaviour {
  public Transform popParent;
  public string namePopPanel;
  public UIButtonMessage.Trigger trigger;
  public GameObject goPopPanel;

  public UIButtonCreatePopPanel() {
    this.trigger = UIButtonMessage.Trigger.OnClick;
  }

  public void OnPress(bool isPressed) {
    // A press-down fires for the OnPress trigger; a release fires for the OnRelease trigger.
    if (this.enabled &&
       (isPressed && this.trigger == UIButtonMessage.Trigger.OnPress ||
       !isPressed && this.trigger == UIButtonMessage.Trigger.OnRelease)
    ) {
      this.Create();
    }
  }

  public void OnClick() {
    if (this.enabled && this.trigger == UIButtonMessage.Trigger.OnClick)
      this.Create();
  }

  public void OnDoubleClick() {
    if (this.enabled && this.trigger == UIButtonMessage.Trigger.OnDoubleClick)
      this.Create();
  }

  public void Create() {
    // Lookup order: the cached object, then BasePopPanel.Find by name. If both fail, it
    // instantiates "Prefab/UI/Common/" plus the name under popParent at local z -450.
    if (goPopPanel == null) {
      goPopPanel = BasePopPanel.Find(namePopPanel);
      if (goPopPanel == null) {
        goPopPanel = Utility.CreatePrefab("Prefab/UI/Common/" + namePopPanel);
        Transform t = goPopPanel.transform;
        t.parent = popParent;
        t.localScale = Vector3.one;
        t.localPosition = new Vector3(0, 0, -450);
      }
    }

    goPopPanel.SetActive(true);
  }
}
