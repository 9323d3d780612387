/*
 * Hides or shows the flattened children of `groupView` depending on whether they lie inside a
 * rectangle centred on this object, so only nearby items stay active. `Awake` gathers the
 * transforms once through `AddTransform` and sizes the rectangle from the `UIViewport` corners.
 * `LateUpdate` then re-checks every gathered transform, but only after this object has moved
 * vertically by at least half the rectangle's height since the last check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CheckObjectOutCamera : MonoBehaviour
{
    public Transform groupView;

    public List<Transform> listTransform = new List<Transform>();

    public Transform cacheTransform;

    public int includeChildLevel;

    public float cameraRangeX;

    public float cameraRangeY;

    public float checkRangeY;

    public Vector2 checkShift = new Vector2(0f, 1f);

    public Transform rightBottom;

    public Transform leftTop;

    /// <summary>
    /// Last position a check ran at; starting far away makes the first `LateUpdate` check unless
    /// the object already sits within `checkRangeY` of y 999.
    /// </summary>
    private Vector3 pos = new Vector3(999f, 999f, 0f);

    public List<GameObject> listOpen = new List<GameObject>();

    public List<GameObject> listClose = new List<GameObject>();

    public int openIdx;

    public int closeIdx;

    public virtual void Awake()
    {
        listTransform.Clear();
        AddTransform(groupView, includeChildLevel);
        cacheTransform = this.transform;
        UIViewport uIViewport = (UIViewport)this.gameObject.GetComponent(typeof(UIViewport));
        // Each range is the viewport's full width or height scaled by `checkShift`, later applied
        // to each side of this object's position.
        cameraRangeX = (uIViewport.bottomRight.position.x - uIViewport.topLeft.position.x) * checkShift.x;
        cameraRangeY = (uIViewport.topLeft.position.y - uIViewport.bottomRight.position.y) * checkShift.y;
        // Half the height, so a vertical move of half a view triggers a re-check.
        checkRangeY = cameraRangeY * 0.5f;
    }

    public virtual void LateUpdate()
    {
        // Only vertical movement is measured, so horizontal movement alone never triggers a
        // re-check.
        if (Mathf.Abs(pos.y - cacheTransform.position.y) >= checkRangeY)
        {
            listOpen.Clear();
            listClose.Clear();
            openIdx = 0;
            closeIdx = 0;
            Vector3 viewTopLeft = cacheTransform.position + new Vector3(- cameraRangeX, cameraRangeY, 0f);
            Vector3 viewBottomRight = cacheTransform.position + new Vector3(cameraRangeX, - cameraRangeY, 0f);
            int index;
            for (index = 0; index < listTransform.Count; index++)
            {
                Vector3 position = listTransform[index].position;
                // Outside on any side means inactive; `activeSelf` is compared first so
                // `SetActive` is only called on a change.
                if (position.x < viewTopLeft.x || position.x > viewBottomRight.x || position.y > viewTopLeft.y || position.y < viewBottomRight.y)
                {
                    if (listTransform[index].gameObject.activeSelf)
                    {
                        listTransform[index].gameObject.SetActive(false);
                    }
                }
                else if (!listTransform[index].gameObject.activeSelf)
                {
                    listTransform[index].gameObject.SetActive(true);
                }
            }
            // Recorded only after a full pass, so the next check measures movement from here.
            pos = cacheTransform.position;
        }
    }

    /// <summary>
    /// Recursively collects descendants of `t`. A child that has children while `includeLevel` is
    /// above zero is descended into and is not added itself; any other child is added. For example,
    /// with level 1, child A holding a1 and a2 adds a1 and a2, while childless B is added directly.
    /// </summary>
    public virtual void AddTransform(Transform t, int includeLevel)
    {
        Transform child;
        IEnumerator childIter = UnityRuntimeServices.GetEnumerator(t);
        while (childIter.MoveNext())
        {
            child = (Transform)RuntimeServices.Coerce(childIter.Current, typeof(Transform));
            if (includeLevel > 0 && child.childCount > 0)
            {
                AddTransform(child, includeLevel - 1);
                UnityRuntimeServices.Update(childIter, child);
            }
            else
            {
                listTransform.Add(child);
                UnityRuntimeServices.Update(childIter, child);
            }
        }
    }
}
