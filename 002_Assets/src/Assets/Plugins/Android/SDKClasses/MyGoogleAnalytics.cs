/*
 * Forwards tracker start, event and stop calls to static methods of a Java plugin class over JNI,
 * attaching the current thread first and disposing each class handle after one call; page views
 * and custom variables do nothing.
 */
using UnityEngine;

internal class MyGoogleAnalytics : IGoogleAnalytics {
	
	private const string nativeJavaClassName = "com.UnityGoogleAnalyticsPlugin.GoogleAnalyticsPlugin";
	
	public void StartTrackerWithAccountID(string AccountID, string PageName) {
		AndroidJNI.AttachCurrentThread();
		using( var plugin = new AndroidJavaClass( nativeJavaClassName ) )
		{
			// The boolean the Java method returns is ignored.
			plugin.CallStatic<bool>( "StartTrackerWithAccountID",AccountID,PageName);
		}
	}
	
	
	public void TrackEvent(string sCategory, string sAction, string sLabel, int iValue){
		AndroidJNI.AttachCurrentThread();
		using( var plugin = new AndroidJavaClass( nativeJavaClassName ) )
		{
			plugin.CallStatic<bool>("TrackeEvent",  sCategory,  sAction,  sLabel,  iValue);
		}
	}
	
	public void StopTrack(){
		AndroidJNI.AttachCurrentThread();
		using( var plugin = new AndroidJavaClass( nativeJavaClassName ) )
		{
			plugin.CallStatic( "StopTracker");
		}
	}
	
	public void TrackPageView(string pageurl){		
	}
	
	public void SetCustomVariableAtIndex(int index, string name, string value){
	}

}
