/*
 * Shows a native alert through AlertViewPlugin and plays a sound from a short-lived prefab
 * instance. CreatePanel loads and instantiates the prefab, then Init forwards the button callback
 * to the plugin and schedules the instance's destruction.
 */
using System;
using UnityEngine;

public delegate void PanelClickHandle(int buttonIndex);

[Serializable]
public class MyPopPanel : MonoBehaviour
{
    public virtual void Main()
    {
    }

    public static MyPopPanel CreatePanel(string text, string[] buttons, PanelClickHandle callFun)
    {
        return CreatePanel(string.Empty, text, buttons, callFun);
    }

    public static MyPopPanel CreatePanel(string title, string text, string[] buttons, PanelClickHandle callFun)
    {
        GameObject original = (GameObject)Resources.Load("Tool/PopPanel/MyPopPanel", typeof(GameObject));
        GameObject instance = (GameObject)UnityEngine.Object.Instantiate(original, Vector3.zero, Quaternion.identity);
        MyPopPanel panel = (MyPopPanel)instance.GetComponent(typeof(MyPopPanel));
        // Null when the prefab has no MyPopPanel component; the caller then gets null and no alert
        // is shown.
        if (panel)
        {
            panel.Init(title, text, buttons, callFun);
        }
        return panel;
    }

    public virtual void Init(string title, string text, string[] buttons, PanelClickHandle callFun)
    {
        if (callFun != null)
        {
            AlertViewPlugin.showAlertView(title, text, buttons, new AlertViewPlugin.EventType_Int(callFun.Invoke));
        }
        else
        {
            AlertViewPlugin.showAlertView(title, text, buttons, (AlertViewPlugin.EventType_Int)null);
        }
        // The object lives just long enough to finish its clip, plus 0.1 s, or is destroyed at
        // once without one.
        if (audio.clip)
        {
            audio.Play();
            UnityEngine.Object.Destroy(gameObject, audio.clip.length + 0.1f);
        }
        else
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
