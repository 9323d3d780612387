/*
 * Builds and sends analytics events for gameplay, purchase, unlock, upgrade and daily-play data
 * through static GoogleAnalytics.TrackEvent calls. Each Send_ method picks a screen string from
 * the action and map, and many of them turn a raw number into a bucket label with a matching Get_
 * helper. Time figures come from the shared GAMETIMEINFO.info record. Init creates one persistent
 * object whose Awake starts the tracker. Its pause handler stops tracking on pause, and on resume
 * restarts it and runs CheckDaily, which sends the daily events once per calendar day and then
 * resets the daily counter.
 */
using UnityEngine;

[System.Serializable]
public class ManagerGoogleAnalytics : MonoBehaviour
{
	[System.NonSerialized]
	static string[] sTypeUp = {
		"Mp",
		"MpR",
		"AimRange",
		"Speed",
		"Lucky",
		"Bullet",
		"Dodge",
		"God",
		"GoldRange"
	};

	public static void Send_Analytics_UseTime( EM_ANALYTICSACTION action , int id , int count )
	{
		string screen = null;
		string label = null;

		// Summon, item and character use the id as the label. Expert and rookie use a fixed label.
		// Any other action reaches TrackEvent with screen and label still null.
		switch( action )
		{
		case EM_ANALYTICSACTION.summon:
			screen = "Summon";
			label = id.ToString();
			break;
		case EM_ANALYTICSACTION.item:
			screen = "Item";
			label = id.ToString();
			break;
		case EM_ANALYTICSACTION.character:
			screen = "Character";
			label = id.ToString();
			break;
		case EM_ANALYTICSACTION.expert:
			screen = "Expert";
			label = "Expert";
			break;
		case EM_ANALYTICSACTION.rookie:
			screen = "Rookie";
			label = "Rookie";
			break;
		}
		GoogleAnalytics.TrackEvent( "Use Time" , screen , label , count );
	}

	public static void Send_Analytics_UseTime( EM_ANALYTICSACTION action , int id )
	{
		// Shorthand for a single use; the event value is 1.
		Send_Analytics_UseTime( action , id , 1 );
	}

	public static void Send_Analytics_Round( EM_ANALYTICSACTION action , int map , int round )
	{
		string screen = null;

		switch( action )
		{
		case EM_ANALYTICSACTION.expert:
			screen = "Expert_Hurt_" + map;
			break;
		case EM_ANALYTICSACTION.rookie:
			screen = "Rookie_Hurt_" + map;
			break;
		}
		// round is zero-padded to two digits, so round 7 becomes "round_07".
		GoogleAnalytics.TrackEvent( "Round" , screen , "round_" + round.ToString("00") , 1 );
	}

	public static void Send_Analytics_Coin( EM_ANALYTICSACTION action , int map , int coin )
	{
		string screen = null;
		string label = null;
		switch( action )
		{
		case EM_ANALYTICSACTION.coin_number_ex:
			screen = "One Game Coin Expert_" + map;
			// Expert and rookie share one set of buckets; only the screen name differs.
			label = Get_One_Game_Coin_Label( coin );
			break;
		case EM_ANALYTICSACTION.pig_coin_number_ex:
			screen = "Pig Coin Expert_" + map;
			label = Get_Pig_Coin_Label( coin );
			break;
		case EM_ANALYTICSACTION.coin_number_rookie:
			screen = "One Game Coin Rookie_" + map;
			label = Get_One_Game_Coin_Label( coin );
			break;
		case EM_ANALYTICSACTION.pig_coin_number_rookie:
			screen = "Pig Coin Rookie_" + map;
			label = Get_Pig_Coin_Label( coin );
			break;
		}
		GoogleAnalytics.TrackEvent( "Coin Number" , screen , label , 1 );
	}

	public static string Get_One_Game_Coin_Label( int coin )
	{
		string label = null;
		// Each upper bound is inclusive: 250 gives "100-250" and 251 gives "250-500". Anything
		// below 100, including negatives, gives "Less than 100".
		if( coin < 100 ) label = "Less than 100";
		else if( coin <= 250 ) label = "100-250";
		else if( coin <= 500 ) label = "250-500";
		else if( coin <= 1000 ) label = "500-1000";
		else if( coin <= 1500 ) label = "1000-1500";
		else if( coin <= 2000 ) label = "1500-2000";
		else if( coin <= 2500 ) label = "2000-2500";
		else if( coin <= 3000 ) label = "2500-3000";
		else if( coin <= 3500 ) label = "3000-3500";
		else if( coin <= 4000 ) label = "3500-4000";
		else if( coin <= 4500 ) label = "4000-4500";
		else if( coin <= 5000 ) label = "4500-5000";
		else label = "More than 5000";
		return label;
	}

	public static string Get_Pig_Coin_Label( int coin )
	{
		string label = null;
		// Same inclusive upper bounds as the one-game label, but the first bucket ends below 500.
		if( coin < 500 ) label = "Less than 500";
		else if( coin <= 1000 ) label = "500-1000";
		else if( coin <= 1500 ) label = "1000-1500";
		else if( coin <= 2000 ) label = "1500-2000";
		else if( coin <= 2500 ) label = "2000-2500";
		else if( coin <= 3000 ) label = "2500-3000";
		else if( coin <= 3500 ) label = "3000-3500";
		else if( coin <= 4000 ) label = "3500-4000";
		else if( coin <= 4500 ) label = "4000-4500";
		else if( coin <= 5000 ) label = "4500-5000";
		else label = "More than 5000";
		return label;
	}

	public static void Send_Analytics_FirstBuy( )
	{
		// Sends two events under the same screen: one for wall-clock time since first open, one
		// for accumulated play time.
		GoogleAnalytics.TrackEvent( "Iap" , "First Buy" , "Real_Time : " + Get_FirstBuy_RealTime_Label( ) , 1 );
		GoogleAnalytics.TrackEvent( "Iap" , "First Buy" , "Game_Time : " + Get_FirstBuy_GameTime_Label( ) , 1 );
	}

	public static string Get_FirstBuy_RealTime_Label( )
	{
		string label = null;
		// Measures from the stored first-open time to the current local time.
		System.TimeSpan timeSpan = System.DateTime.Now - GAMETIMEINFO.info.FirstOpen;
		double min = timeSpan.TotalHours;
		Debug.Log( "Real Time of First Buy Total hours : " + min );
		// min holds TotalHours, not minutes. Up to 24 hours is bucketed by hours, and beyond that
		// by whole days.
		if( min <= 24 )
		{
			if( min < 1 ) label = "Less_than_1_hour";
			else if( min <= 2 ) label = "1-2_hour";
			else if( min <= 4 ) label = "2-4_hour";
			else if( min <= 8 ) label = "4-8_hour";
			else label = "8-24_hour";
		}
		else
		{
			// Days are truncated: 30 hours gives day 1, which is "1-7_day", and 200 hours gives
			// day 8, which is "1-2_week".
			int day = ( int ) ( min / 24 );
			if( day <= 7 ) label = "1-7_day";
			else if( day <= 14 ) label = "1-2_week";
			else if( day <= 21 ) label = "2-3_week";
			else if( day <= 28 ) label = "3-4_week";
			else label = "More_than_4_week";
		}
		return label;
	}

	public static string Get_FirstBuy_GameTime_Label( )
	{
		string label = null;
		// Integer division treats total as seconds: 10799 gives 2 hours ("Less_than_3_hour") and
		// 10800 gives 3 ("3-6_hour").
		int hour = GAMETIMEINFO.info.total / 60 / 60;
		Debug.Log( "Game Time of First Buy Total hours : " + hour );
		if( hour < 3 ) label = "Less_than_3_hour";
		else if( hour <= 6 ) label = "3-6_hour";
		else if( hour <= 12 ) label = "6-12_hour";
		else if( hour <= 18 ) label = "12-18_hour";
		else if( hour <= 24 ) label = "18-24_hour";
		else if( hour <= 30 ) label = "24-30_hour";
		else if( hour <= 36 ) label = "30-36_hour";
		else if( hour <= 42 ) label = "36-42_hour";
		else if( hour <= 48 ) label = "42-48_hour";
		else label = "More_than_48_hour";
		return label;
	}

	public static void Send_Analytics_DailyGameTime( )
	{
		// daily is divided by 60, so the event value is whole minutes of play today.
		int min = GAMETIMEINFO.info.daily / 60;
		GoogleAnalytics.TrackEvent( "Average Time" , "Daily game time" , "Game Time" , min );
	}

	public static void Send_Analytics_People_DailyTime( )
	{
		int min = GAMETIMEINFO.info.daily / 60;
		GoogleAnalytics.TrackEvent( "Number of people" , "Daily time of number" , "Time_" + Get_DailyTime_Label( min ) , 1 );
	}

	public static string Get_DailyTime_Label( int min )
	{
		string label = null;
		// Exactly 10 minutes fails the < 10 test and lands in "11-20".
		if( min < 10 )
			label = "0-10";
		else if( min <= 20 )
			label = "11-20";
		else if( min <= 30 )
			label = "21-30";
		else if( min <= 40 )
			label = "31-40";
		else if( min <= 50 )
			label = "41-50";
		else if( min <= 60 )
			label = "51-60";
		else if( min <= 75 )
			label = "61-75";
		else if( min <= 95 )
			label = "76-95";
		else
			label = "More than 95";
		return label;
	}

	public static void Send_Analytics_People_Daily( )
	{
		GoogleAnalytics.TrackEvent( "Number of people" , "Daily people of number" , "People" , 1 );
	}

	public static void Send_Analytics_Unlock( EM_ANALYTICSACTION action , int id )
	{
		string screen = null;

		switch( action )
		{
		case EM_ANALYTICSACTION.summon:
			screen = "Summon";
			break;
		case EM_ANALYTICSACTION.character:
			screen = "Character";
			break;
		case EM_ANALYTICSACTION.weapon:
			screen = "Weapon";
			break;
		}
		GoogleAnalytics.TrackEvent( "UnLock" , screen , id.ToString() , 1 );
	}

	public static void Send_Analytics_Kill( EM_ANALYTICSACTION action , int map , int count )
	{
		string screen = null;
		switch( action )
		{
		case EM_ANALYTICSACTION.expert:
			screen = "Expert_" + map;
			break;
		case EM_ANALYTICSACTION.rookie:
			screen = "Rookie_" + map;
			break;
		}

		GoogleAnalytics.TrackEvent( "Kill" , screen , Get_Kill_Label( count ) , 1 );
	}

	public static string Get_Kill_Label( int count )
	{
		string label = null;
		if( count < 1000 ) label = "0-1000";
		else if( count <= 2000 ) label = "1000-2000";
		else if( count <= 3000 ) label = "2000-3000";
		else if( count <= 4000 ) label = "3000-4000";
		else if( count <= 5000 ) label = "4000-5000";
		else if( count <= 7000 ) label = "5000-7000";
		else if( count <= 9000 ) label = "7000-9000";
		else if( count <= 11000 ) label = "9000-11000";
		else if( count <= 13000 ) label = "11000-13000";
		else label = "More than 13000";
		return label;
	}

	public static void Send_Analytics_Score( EM_ANALYTICSACTION action , int map , int score )
	{
		string screen = null;

		switch( action )
		{
		case EM_ANALYTICSACTION.expert:
			screen = "Expert_" + map;
			break;
		case EM_ANALYTICSACTION.rookie:
			screen = "Rookie_" + map;
			break;
		}
		
		GoogleAnalytics.TrackEvent( "Score" , screen , Get_Score_Label( score ) , 1 );
	}

	public static string Get_Score_Label( int score )
	{
		string label = null;
		// Buckets are 500 points wide: 1234 gives worth 2, which becomes "1000-1499". A score of
		// 15000 or more gives worth 30 or higher.
		int worth = score / 500;
		if( worth == 0 ) label = "Less than 500";
		else if( worth >= 30 ) label = "More than 15000";
		else
			label = string.Empty + ( 500 * worth ) + "-" + ( 500 * ( worth + 1 ) - 1 );
		return label;
	}

	public static void Send_Analytics_PlayerUp( int id , int typeUp , int lv )
	{
		// The upgrade type name is appended to the id, for example id 3 with typeUp 2 gives
		// "3_MpR".
		string label = string.Empty + id + "_" + sTypeUp[ typeUp - 1 ];
		GoogleAnalytics.TrackEvent( "PlayerUp" , label , string.Empty + lv , 1 );
	}

	public static void Send_Analytics_WeaponUp( int id , int lv )
	{
		GoogleAnalytics.TrackEvent( "WeaponUp" , string.Empty + id , string.Empty + lv , 1 );
	}

	public static void Send_Analytics_SeedUp( int id , int lv )
	{
		GoogleAnalytics.TrackEvent( "SeedUp" , string.Empty + id , string.Empty + lv , 1 );
	}

	public static void CheckDaily( )
	{
		// Drops the time of day, so the test below passes once the current date is past the last
		// open date, not 24 hours after it.
		System.DateTime preOpenDay = new System.DateTime( GAMETIMEINFO.info.PreOpen.Year , GAMETIMEINFO.info.PreOpen.Month , GAMETIMEINFO.info.PreOpen.Day );
		
		if( ( System.DateTime.Now - preOpenDay ).Days >= 1 )
		{
			// These events read daily, so they must run before it is reset to 0.
			Send_Analytics_DailyGameTime( );
			Send_Analytics_People_DailyTime( );
			Send_Analytics_People_Daily( );
			
			// Stores the new day and the cleared counter so the check does not fire again until
			// the next date change.
			GAMETIMEINFO.info.PreOpen = System.DateTime.Now;
			GAMETIMEINFO.info.daily = 0;
			
			GameSaveLoad.SavePreOpenTime( );
			GameSaveLoad.SaveDailyGameTime( );
		}
	}

	public static void Init( )
	{
		GameObject go = new GameObject( "Analytics" );
		// Adding the component triggers Awake, which keeps the object across scenes and starts the
		// tracker.
		go.AddComponent( typeof( ManagerGoogleAnalytics ) );
	}

	public virtual void Awake()
	{
		DontDestroyOnLoad( gameObject );
		_InitGoogleAnalytic( );
	}

	public virtual void _InitGoogleAnalytic()
	{
		GoogleAnalytics.Init("UA-XXXXXXXX-X" , "/Fantashooting_android");
	}
	
	public virtual void OnApplicationPause( bool pause )
	{
		// On pause, saves the close time and stops tracking. On resume, restarts the tracker
		// before the daily check sends events.
		if( pause )
		{
			GAMETIMEINFO.info.PreClose = System.DateTime.Now;
			GameSaveLoad.SavePreCloseTime( );
			GoogleAnalytics.StopTrack( );
		}
		else
		{
			_InitGoogleAnalytic( );
			CheckDaily( );
		}
	}

	public virtual void Main(){}
}
