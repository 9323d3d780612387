using System;
using UnityEngine;

public class MyDevice
{
	[NonSerialized]
	public static DEVICETYPE Type = DEVICETYPE.iPhone4;
	// the device's name in asset bundle names, and its folder under Resources/Prefab/UI/
	[NonSerialized]
	public static string deviceName = "iPhone4";
	[NonSerialized]
	public static string DevicePath = "iPhone4/";

	// The device from the screen's size (the game plays in landscape).
	public static void DeviceCheck()
	{
		int w = Mathf.Max(Screen.width, Screen.height);
		int h = Mathf.Min(Screen.width, Screen.height);
		if (w == 480 && h == 320)
			Type = DEVICETYPE.iPhone;
		else if (w == 960 && h == 640)
			Type = DEVICETYPE.iPhone4;
		else if (w == 1136 && h == 640)
			Type = DEVICETYPE.iPhone5;
		else if (w == 1024 && h == 768)
			Type = DEVICETYPE.iPad;
		else if (w == 2048 && h == 1536)
			Type = DEVICETYPE.iPadRetina;
		else if (h <= 320)
			Type = DEVICETYPE.Android320x480;
		else if (h <= 480)
			Type = DEVICETYPE.Android480x800;
		else
			Type = DEVICETYPE.AndroidHD;
		deviceName = Type.ToString();
		DevicePath = deviceName + "/";
	}
}
