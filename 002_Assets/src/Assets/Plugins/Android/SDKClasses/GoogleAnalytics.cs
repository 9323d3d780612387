/*
 * Routes analytics calls to one shared IGoogleAnalytics instance, which Init creates on first call
 * and starts tracking; Init must precede the other methods, which use that instance unchecked.
 */
using UnityEngine;

public class GoogleAnalytics {
	
	private static IGoogleAnalytics ga;
	
    /// <param name="AccountID">UA-XXXXXXXX-X</param>
    /// <param name="PageName">Page Name</param>
	public static void Init(string AccountID, string PageName){
		// Later Init calls reuse the instance and restart tracking.
		if(ga == null){
			ga = new MyGoogleAnalytics();
		}
		ga.StartTrackerWithAccountID(AccountID,PageName);
	}
	
	public static void TrackEvent(string sCategory, string sAction, string sLabel, int iValue){
		ga.TrackEvent(sCategory, sAction, sLabel, iValue);
	}
	
	public static void TrackPageView(string pageurl){
		ga.TrackPageView(pageurl);
	}
	
	public static void SetCustomVariableAtIndex(int index, string name, string svalue){
		ga.SetCustomVariableAtIndex(index,name,svalue);
	}
	
	public static void StopTrack(){
		ga.StopTrack();
	}

}
