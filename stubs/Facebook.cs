// Stand-in for the Facebook SDK for Unity (about v6): FB.Init calls back when ready, FB.ActivateApp records the
// app-activation event. Nothing reaches Facebook.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
}

public sealed class FB : ScriptableObject
{
	public static bool IsInitialized { get; private set; }
	public static readonly List<string> appEvents = new List<string>();

	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity, string authResponse)
	{
		IsInitialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	public static void ActivateApp()
	{
		if (IsInitialized) appEvents.Add("fb_mobile_activate_app");
	}
}
