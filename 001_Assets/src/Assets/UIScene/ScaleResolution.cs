/*
 * On startup this component runs four static setup calls in order, then loads the lobby scene a
 * few frames later.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

[Serializable]
public class ScaleResolution : MonoBehaviour
{
    private int delay_count;

    public virtual void Start()
    {
        SaveLoad.Init();
        MyGameSetting.Init();
        MyIap.Init();
        MyDevice.DeviceCheck();
    }

    public virtual void Update()
    {
        // Because of the pre-increment, the first three Update calls (counts 1-3) wait and the
        // fourth (count 4) triggers the load.
        if (++delay_count > 3)
            Application.LoadLevel("Scene_NewLobby");
    }
}
