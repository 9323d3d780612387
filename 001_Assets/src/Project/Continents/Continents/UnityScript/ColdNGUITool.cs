using System;
using UnityEngine;

// Puts the team's NGUI button parts on an object made in code.
public class ColdNGUITool
{
	// A click on go sends functionName to target; addCollider gives go the collider a button needs.
	public static UIButtonMessage AddUIButtonMessage(bool addCollider, GameObject go, GameObject target, string functionName)
	{
		if (addCollider && go.GetComponent<Collider>() == null)
			go.AddComponent<BoxCollider>();
		UIButtonMessage message = go.GetComponent<UIButtonMessage>();
		if (message == null)
			message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		message.trigger = UIButtonMessage.Trigger.OnClick;
		return message;
	}

	public static void AddNGUIButtonSound(GameObject go, string soundName, UIButtonSound.Trigger trigger)
	{
		UIButtonSound sound = go.AddComponent<UIButtonSound>();
		sound.audioClip = SoundPlay.Get_Sound(soundName);
		sound.trigger = trigger;
	}

	public static UIButtonFunctionalIntegrate AddUIButtonFunctionalIntegrate(GameObject go)
	{
		return AddUIButtonFunctionalIntegrate(go, null);
	}

	// widgetRoot, when a GameObject, is where the button's widgets are; else they are under go.
	public static UIButtonFunctionalIntegrate AddUIButtonFunctionalIntegrate(GameObject go, object widgetRoot)
	{
		UIButtonFunctionalIntegrate bfi = go.GetComponent<UIButtonFunctionalIntegrate>();
		if (bfi == null)
			bfi = go.AddComponent<UIButtonFunctionalIntegrate>();
		bfi.widgetRoot = widgetRoot as GameObject;
		return bfi;
	}
}
