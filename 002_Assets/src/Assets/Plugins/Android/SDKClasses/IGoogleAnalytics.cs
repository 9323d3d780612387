/// <summary>
/// Declares tracker calls: start by account and page, events, page views, indexed custom variables,
/// stop.
/// </summary>
internal interface IGoogleAnalytics
{
	void StartTrackerWithAccountID(string AccountID, string PageName);
	void TrackEvent(string sCategory, string sAction, string sLabel, int iValue);
	void StopTrack();
	void TrackPageView(string pageurl);
	void SetCustomVariableAtIndex(int index, string name, string value);
}
