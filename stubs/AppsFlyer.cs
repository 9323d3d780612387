// Stand-in for the AppsFlyer tracking SDK's Unity bridge (PluginAppFlyer): it keeps the developer key it was
// started with. Nothing is tracked or sent anywhere.
public static class PluginAppFlyer
{
	public static string devKey;

	public static void Init(string devKey, string appId, string currency) { PluginAppFlyer.devKey = devKey; }

	public static void trackEvent(string eventName, string eventValue) { }
}
