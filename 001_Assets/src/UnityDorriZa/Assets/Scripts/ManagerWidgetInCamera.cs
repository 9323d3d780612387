/*
 * Splits background widgets into horizontal bands and keeps active only the bands near the
 * camera's vertical span. Awake collects transforms under groupView, skipping inactive ones and
 * those in exceptionTF. Set then measures the camera view and cuts the area upward from
 * rightBottom into bands of height checkRangeY. Each collected transform that lies strictly inside
 * a band is reparented to a new "widgets#n" object, and the band's bounds are recorded. LateUpdate
 * compares those bounds with the camera's span and toggles each band object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WGBoundary {
  // 背景範圍, left, top, right, bottom
  public Vector3 lt;
  public Vector3 rb;
  // 背景物件
  public GameObject wg;
}

[Serializable]
public class ManagerWidgetInCamera : MonoBehaviour {
  // 自定義內容
  public List<Transform> allTransform;
  public List<Transform> exceptionTF;
  public Transform groupView;
  public int includeLevel;
  // 相機範圍
  public float cameraRangeX;
  public float cameraRangeY;
  // 背景個體範圍
  public float checkRangeX;
  public float checkRangeY;
  // 背景個體倍率
  public float checkRateX;
  public float checkRateY;

  public Vector2 showRate; 

  public EM_OICTYPE type;
  /// <summary>
  /// Once true, AddTransform returns at once, so collection runs only once. Awake clears the list
  /// only when nothing was collected yet.
  /// </summary>
  public bool isAdd;
  // 快取
  private Transform cacheTransform;
  private Vector3 pos;

  public Transform leftTop, rightBottom;
  // 產生的背景
  public List<WGBoundary> listWidgetGroup;

  public ManagerWidgetInCamera() {
    allTransform = new List<Transform>();
    exceptionTF = new List<Transform>();
    checkRateX = 1f;
    checkRateY = 1f;
    showRate = new Vector2(1, 1);
    type = EM_OICTYPE.vertical;
    pos = new Vector3(999, 999, 0);
    listWidgetGroup = new List<WGBoundary>();
  }

  public void Awake() {
    cacheTransform = transform;
    if (!isAdd)
      allTransform.Clear();
    AddTransform(groupView, includeLevel);
    isAdd = true;

    Set();
  }

  public void ManualAdd() {
    AddTransform(groupView, includeLevel);
    isAdd = true;
  }

  public void LateUpdate() {
    // Skips work while the camera's y is within checkRangeY of pos.
    if (Mathf.Abs(pos.y - cacheTransform.position.y) < checkRangeY) return;
    Vector3 v1_lt, v1_rb;
    v1_lt = new Vector3(leftTop.position.x, cacheTransform.position.y + cameraRangeY, 0);
    v1_rb = new Vector3(rightBottom.position.x, cacheTransform.position.y - cameraRangeY, 0);

    int n1 = -1;
    int n2 = -1;
    for (int i = 0; i < listWidgetGroup.Count; i++) {
      WGBoundary cwg = listWidgetGroup[i];
      // n1 is one band below the first band whose bottom is above the view bottom, clamped to 0.
      // n2 is the first band whose top is above the view top. For example, bands of height 10
      // starting at y=0, with a view from 12 to 28, give n1=1 and n2=2, so band 0 is hidden.
      if (n1 == -1 && cwg.rb.y > v1_rb.y) n1 = Mathf.Max(0, i - 1);
      if (n2 == -1 && cwg.lt.y > v1_lt.y) n2 = i;
    }

    // If no band top is above the view, the active range extends to the last band.
    if (n1 >= 0 && n2 == -1) n2 = listWidgetGroup.Count - 1;

    for (int i = 0; i < listWidgetGroup.Count; i++) {
      if (i < n1 || i > n2) {
        if (listWidgetGroup[i].wg.activeSelf == true)
          listWidgetGroup[i].wg.SetActive(false);
      }
      else {
        if (!listWidgetGroup[i].wg.activeSelf)
          listWidgetGroup[i].wg.SetActive(true);
      }
    }  
  }

  public void AddTransform(Transform t, int includeLevel) {
    if (isAdd) return;
    // While includeLevel is above 0, a child that has children is replaced by its own children.
    // Leaves, and any child once the level reaches 0, are added as they are.
    foreach (Transform transform1 in t) {
      Transform tChild = transform1;
      bool isExceptSkill = false;
      for (int i = 0; i < exceptionTF.Count; i++) {
        if (tChild == exceptionTF[i]) {
          isExceptSkill = true;
          break;
        }
      }
      if (isExceptSkill == true || tChild.gameObject.activeSelf == false) {
        continue;
      }
      else {
        // 需要搜尋子物件
        if (includeLevel > 0 && tChild.childCount > 0) {
          AddTransform(tChild, includeLevel - 1);
        }
        else {
          allTransform.Add(tChild);
        }
      }
    }
  }

  // 設定背景
  public void Set() {
    // 目前相機經過換算的座標
    Vector3 v1_top = camera.ViewportToWorldPoint(new Vector3(0, 1, camera.nearClipPlane));
    Vector3 v1_right = camera.ViewportToWorldPoint(new Vector3(1, 0, camera.nearClipPlane));

    cameraRangeX = v1_right.x - v1_top.x;
    cameraRangeY = v1_top.y - v1_right.y;

    checkRangeX = cameraRangeX * checkRateX;
    checkRangeY = cameraRangeY * checkRateY;

    // 背景群left_top, right_bottom
    Vector3 v3_lt = leftTop.position;
    Vector3 v3_rb = rightBottom.position;

    listWidgetGroup.Clear();

    int n1 = 0;
    while (true) {
      // 建立新的back_node
      GameObject ggg = new GameObject("widgets#" + n1);
      Transform tttt = ggg.transform;
      tttt.parent = groupView;
      tttt.localScale = new Vector3(1, 1, 1);
      tttt.localPosition = Vector3.zero;
      // v3_rb.y, v3_lt.y 會共用
      v3_rb.y = rightBottom.position.y + n1 * checkRangeY;
      v3_lt.y = v3_rb.y + checkRangeY;

      // 掃描
      for (int i = 0; i < allTransform.Count; i++) {
        Transform tn = allTransform[i];
        Vector3 v1_tn_pos = tn.position;
        // 在範圍內條件
        if (v1_tn_pos.x <= v3_lt.x || v1_tn_pos.x >= v3_rb.x || v1_tn_pos.y >= v3_lt.y || v1_tn_pos.y <= v3_rb.y)
          continue;
        // 符合則加入widget_node
        allTransform[i].parent = tttt;
      }

      WGBoundary cg = new WGBoundary();
      cg.lt = v3_lt;
      cg.rb = v3_rb;
      cg.wg = ggg;

      listWidgetGroup.Add(cg);
      // 當系統上緣 > 邊界
      if (v3_lt.y > leftTop.position.y) break;
      n1++;
    }
  }
}
