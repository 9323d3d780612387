/*
 * Shows a native alert. Each call makes its own listener object, named with a running count, and
 * passes that name along so the pressed button reaches the callback.
 */
using UnityEngine;

public class AlertViewPlugin
{
	public delegate void EventType_Int(int button);

	private static int alertCount;

	public static void showAlertView(string title, string message, string[] buttons, EventType_Int callback)
	{
		GameObject go = new GameObject("AlertViewCallbackListener#" + (++alertCount));
		// The alert's id is dropped; a null callback ignores presses.
		go.AddComponent<AlertViewCallbackListener>().onClickEventCallback = delegate(int alertViewId, int buttonId)
		{
			if (callback != null)
				callback(buttonId);
		};
		_showAlertView(title, message, buttons, go.name);
	}

	private static void _showAlertView(string title, string message, string[] buttons, string listenerName)
	{
		NativeAlertView.Show(title, message, buttons, listenerName);
	}
}
