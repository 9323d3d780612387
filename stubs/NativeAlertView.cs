// Stand-in for the phone's native alert box (the dialog that AlertViewPlugin opens): it keeps the open alerts;
// pressing a button closes the alert and sends the button's index back to the listener object named when it
// opened, as the native side does with UnitySendMessage(listener, "onClick", index).
using System.Collections.Generic;
using UnityEngine;

public static class NativeAlertView
{
	public class Alert
	{
		public string title, message, listener;
		public string[] buttons;
	}

	public static readonly List<Alert> open = new List<Alert>();

	public static void Show(string title, string message, string[] buttons, string listener)
	{
		open.Add(new Alert { title = title, message = message, buttons = buttons ?? new string[0], listener = listener });
	}

	// The last alert opened is the one on top.
	public static bool Press(int button)
	{
		if (open.Count == 0) return false;
		Alert a = open[open.Count - 1];
		open.RemoveAt(open.Count - 1);
		GameObject go = GameObject.Find(a.listener);
		if (go != null) go.SendMessage("onClick", button.ToString(), SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
