/*
 * Keeps one shared loading spinner in the static tranWait. It is built from the LoadingCircle
 * prefab on the first Show and reused afterwards. Show reparents it and may switch the NGUI masks;
 * Hide deactivates it and restores the masks.
 */
using System;
using UnityEngine;

[Serializable]
public class ManagerWaitReceive : MonoBehaviour {
  [NonSerialized]
  static public Transform tranWait;

  private static void Init() {
    GameObject go = (GameObject)GameAssetLoad.LoadUI("LoadingCircle", false);
    UILabel label = (UILabel)go.GetComponentInChildren(typeof(UILabel));
    label.text = MyTips.GetTip(10005);

    tranWait = go.transform;
  }

  /// <summary>
  /// cameraName is not read. With the delete option, the masks are left unchanged.
  /// </summary>
  static public void Show(Transform parent, string cameraName, string layerName, WaitReceiveLayerOption option) {
    if (tranWait == null)
      Init();

    if (parent != null) {
      tranWait.parent = parent;
      tranWait.localScale = Vector3.one;
      tranWait.localPosition = Vector3.zero;

      Vector3 v1 = tranWait.localPosition;
      // Placed at the parent's origin with local z set to -500.
      tranWait.localPosition = v1 = new Vector3(v1.x, v1.y, -500);
    }
    // A spinner that is already visible is only reparented, so repeated Show calls do not switch
    // the masks again.
    if (tranWait.gameObject.activeSelf)
      return;

    tranWait.gameObject.SetActive(true);
    ((UIPanel)tranWait.GetComponent(typeof(UIPanel))).enabled = true;

    // change NGUI mask
    switch (option) {
    case WaitReceiveLayerOption.assign:
      UICameraMaskController.ChangeAllMask(layerName);
      break;
    case WaitReceiveLayerOption.delete:
      break;
    }
  }

  static public void Hide(string cameraName) {
    if (tranWait == null)
      return;

    // If a pop panel is still open, the mask goes to "PopPanel"; otherwise all masks are reset.
    if (BasePopPanel.GetLastActivePopPanel() != null) {
      UICameraMaskController.ChangeAllMask("PopPanel");
    }
    else {
      UICameraMaskController.ResetAllMask();
    }

    tranWait.gameObject.SetActive(false);
  }
}
