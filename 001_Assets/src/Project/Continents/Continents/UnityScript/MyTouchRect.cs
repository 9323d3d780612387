/*
 * Wraps Rect values with a touch flag that starts cleared.
 */
using System;
using UnityEngine;

[Serializable]
public class MyTouchRect
{
    public bool bTouch;
    public Rect rect;

    /// <summary>
    /// Returns a new array of the same length holding one wrapper per rect, so an empty input gives
    /// an empty result.
    /// </summary>
    public static MyTouchRect[] ConverRect(Rect[] rect)
    {
        MyTouchRect[] rectArray = new MyTouchRect[rect.Length];
        for (int i = 0; i < rect.Length; i++)
        {
            rectArray[i] = new MyTouchRect();
            rectArray[i].rect = rect[i];
            rectArray[i].bTouch = false;
        }
        return rectArray;
    }

    public static MyTouchRect ConverRect(Rect rect)
    {
        MyTouchRect rect2 = new MyTouchRect();
        rect2.rect = rect;
        rect2.bTouch = false;
        return rect2;
    }
}
