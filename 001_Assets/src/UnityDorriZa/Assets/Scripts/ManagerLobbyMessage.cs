/*
 * At Start, if cached lobby notifications exist, loads the UILobbyNotification prefab and places
 * it under parentNotification (or this object) at zero position and unit scale. It then gives the
 * list to the prefab's AutoItemNote and activates it.
 */
using System;
using UnityEngine;

[Serializable]
public class ManagerLobbyMessage : MonoBehaviour {
  public Transform parentNotification;

  public void Start() {
    if (CacheData.lobbyNotification.Count > 0) {
      GameObject go = (GameObject)GameAssetLoad.LoadUI("UILobbyNotification", false);

      Transform ttest = go.transform;
      ttest.parent = (parentNotification != null) ? parentNotification : this.transform;
      ttest.localPosition = Vector3.zero;
      ttest.localScale = Vector3.one;

      AutoItemNote ain = (AutoItemNote)go.GetComponent(typeof(AutoItemNote));
      ain.SetNoteList(CacheData.lobbyNotification);
      ain.Active();
    }
  }
}
