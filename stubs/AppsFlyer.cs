// Stand-in for the AppsFlyer tracking SDK's Unity bridge (PluginAppFlyer): it keeps the keys it was started
// with and the events it was asked to track. Nothing is sent anywhere.
using System.Collections.Generic;

public static class PluginAppFlyer
{
	public static string devKey, appId, currency;
	public static readonly List<KeyValuePair<string, string>> events = new List<KeyValuePair<string, string>>();

	public static void Init(string devKey, string appId, string currency)
	{
		PluginAppFlyer.devKey = devKey;
		PluginAppFlyer.appId = appId;
		PluginAppFlyer.currency = currency;
	}

	public static void trackEvent(string eventName, string eventValue)
	{
		if (devKey != null) events.Add(new KeyValuePair<string, string>(eventName, eventValue));
	}
}
