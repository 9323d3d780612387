/*
 * Sets which layers a UICamera answers input on, registering each controller in a static table
 * under its GameObject name so static calls can reach any camera by name. Change makes one layer
 * the whole mask, Add and Delete set or clear one layer's bit, and ResetLayer returns to the mask
 * the camera had at Awake. ChangeAllMask also stores the layer name so controllers created
 * afterwards apply it in Awake, until ResetAllMask clears it.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(UICamera))]
public class UICameraMaskController : MonoBehaviour
{
    [NonSerialized]
    private static Hashtable table = new Hashtable();
    public LayerMask nowEffectLayer;
    private UICamera uiCamera;
    private LayerMask orgEffectLayer;
    [NonSerialized]
    public static string maskLayerName = string.Empty;

    public virtual void Awake()
    {
        uiCamera = (UICamera)GetComponent(typeof(UICamera));
        nowEffectLayer = uiCamera.eventReceiverMask;
        // Captured before maskLayerName is applied, so ResetLayer brings back the camera's own
        // mask.
        orgEffectLayer = nowEffectLayer;
        if (maskLayerName.Length > 0)
        {
            Change(maskLayerName);
        }
        table[gameObject.name] = this;
    }

    public virtual void Main()
    {
    }

    public virtual void Change(string layerName)
    {
        int layer = LayerMask.NameToLayer(layerName);
        // NameToLayer gives -1 for an unknown name; the check also skips layer 0, so both leave
        // the mask as it is. Layer 8, for example, becomes the mask value 256.
        if (layer > 0)
        {
            nowEffectLayer = 1 << layer;
            uiCamera.eventReceiverMask = nowEffectLayer;
        }
    }

    public virtual void Add(string layerName)
    {
        int layer = LayerMask.NameToLayer(layerName);
        if (layer > 0)
        {
            int layerBit = 1 << layer;
            if ((layerBit & nowEffectLayer.value) == 0)
            {
                // The bit was checked to be clear, so adding it equals a bitwise OR.
                nowEffectLayer = layerBit + nowEffectLayer.value;
                uiCamera.eventReceiverMask = nowEffectLayer;
            }
        }
    }

    public virtual void Delete(string layerName)
    {
        int layer = LayerMask.NameToLayer(layerName);
        if (layer > 0)
        {
            int layerBit = 1 << layer;
            if ((layerBit & nowEffectLayer.value) != 0)
            {
                // Clears just that bit, keeping every other layer.
                nowEffectLayer = nowEffectLayer.value & ~layerBit;
                uiCamera.eventReceiverMask = nowEffectLayer;
            }
        }
    }

    public virtual void ResetLayer()
    {
        if (uiCamera != null)
        {
            nowEffectLayer = orgEffectLayer;
            uiCamera.eventReceiverMask = nowEffectLayer;
        }
    }

    public virtual void RestoreLayer()
    {
        if (uiCamera != null)
        {
        }
    }

    public virtual void OnDestroy()
    {
        table.Remove(gameObject.name);
    }

    public static void ChangeAllMask(string layerName)
    {
        // Stored before looping so cameras that Awake later pick up the same layer.
        maskLayerName = layerName;
        {
            DictionaryEntry entry;
            IEnumerator entries = UnityRuntimeServices.GetEnumerator(table);
            while (entries.MoveNext())
            {
                entry = (DictionaryEntry)entries.Current;
                // Entries whose value is not a controller are logged and skipped.
                UICameraMaskController controller = entry.Value as UICameraMaskController;
                UnityRuntimeServices.Update(entries, entry);
                if (controller != null)
                {
                    controller.Change(layerName);
                }
                else
                {
                    Debug.Log(RuntimeServices.op_Addition("*UICameraMaskController ChangeAllMask warning - no camera : ", entry.Key));
                    UnityRuntimeServices.Update(entries, entry);
                }
            }
        }
    }

    public static void ChangeMask(string cameraName, string layerName)
    {
        // A Hashtable returns null for a missing key, so an unknown camera name ends in the log
        // message rather than an exception.
        UICameraMaskController controller = table[cameraName] as UICameraMaskController;
        // Unity's bool test also treats a destroyed controller as missing.
        if (controller)
        {
            controller.Change(layerName);
        }
        else
        {
            Debug.Log(RuntimeServices.op_Addition("*UICameraMaskController warning - no camera : ", cameraName));
        }
    }

    public static void DeleteMask(string cameraName, string layerName)
    {
        UICameraMaskController controller = table[cameraName] as UICameraMaskController;
        if (controller)
        {
            controller.Delete(layerName);
        }
        else
        {
            Debug.Log(RuntimeServices.op_Addition("*UICameraMaskController warning - no camera : ", cameraName));
        }
    }

    public static void RestoreMask(string cameraName)
    {
        UICameraMaskController controller = table[cameraName] as UICameraMaskController;
        if (controller)
        {
            controller.RestoreLayer();
        }
        else
        {
            Debug.Log(RuntimeServices.op_Addition("*UICameraMaskController RestoreMask warning - no camera : ", cameraName));
        }
    }

    public static void ResetMask(string cameraName)
    {
        UICameraMaskController controller = table[cameraName] as UICameraMaskController;
        if (controller)
        {
            controller.ResetLayer();
        }
        else
        {
            Debug.Log(RuntimeServices.op_Addition("*UICameraMaskController warning - no camera : ", cameraName));
        }
    }

    public static void ResetAllMask()
    {
        // Cleared first so cameras created later keep their own mask.
        maskLayerName = string.Empty;
        {
            DictionaryEntry entry;
            IEnumerator entries = UnityRuntimeServices.GetEnumerator(table);
            while (entries.MoveNext())
            {
                entry = (DictionaryEntry)entries.Current;
                UICameraMaskController controller = entry.Value as UICameraMaskController;
                UnityRuntimeServices.Update(entries, entry);
                if (controller != null)
                {
                    controller.ResetLayer();
                }
                else
                {
                    Debug.Log(RuntimeServices.op_Addition("*UICameraMaskController ResetAllMask warning - no camera : ", entry.Key));
                    UnityRuntimeServices.Update(entries, entry);
                }
            }
        }
    }

    public static UICameraMaskController GetCamera(string name)
    {
        // Null when no controller is registered under that name.
        return (table[name] as UICameraMaskController);
    }
}
