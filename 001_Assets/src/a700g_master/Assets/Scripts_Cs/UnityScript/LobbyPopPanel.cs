/*
 * Lazily creates the reward and profile panels from prefabs on first show and caches each in a
 * static field, so later show and hide calls toggle that same instance; hiding before any show
 * does nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class LobbyPopPanel : MonoBehaviour
{
	[NonSerialized]
	public static GameObject goPanelReward;
	
	[NonSerialized]
	public static GameObject goPanelProfile;
	
	public static void ShowPanelReward()
	{
		// Unity's overloaded null check also treats a destroyed panel as null, so a panel
		// destroyed elsewhere is created again here rather than reused.
		if (goPanelReward == null)
		{
			goPanelReward = Utility.CreatePrefab("Prefab/UI/Component/PanelReward");
		}
		goPanelReward.SetActive(true);
	}
	
	public static void HidePanelReward()
	{
		if (goPanelReward != null)
		{
			goPanelReward.SetActive(false);
		}
	}
	
	public static void ShowPanelProfile()
	{
		if (goPanelProfile == null)
		{
			goPanelProfile = Utility.CreatePrefab("Prefab/UI/Component/PanelProfile");
		}
		goPanelProfile.SetActive(true);
	}
	
	public static void HidePanelProfile()
	{
		if (goPanelProfile != null)
		{
			goPanelProfile.SetActive(false);
		}
	}
	
	public virtual void Main()
	{
	}
}
