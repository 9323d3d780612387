/*
 * Wraps Game Center friend, player-data, leaderboard and achievement requests in static methods
 * that report every outcome through static C# events. Each public request checks
 * isGameCenterAvailable and then either calls a private ...GC method or at once raises the
 * matching failure or dismissed callback. As written, _isGameCenterAvailableGC returns false, so
 * every request takes that immediate path. The On... callbacks log, then forward results to
 * subscribers, first parsing delimited strings into arrays where needed. Two opt-in auto-update
 * modes attach private handlers to these events to keep static caches of best scores and
 * achievements, which getBestScore, isAchievementUnlocked and achievementCounts read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameCenterPlugin {
	#region Define Events

	/// <summary>
	/// Delegate shapes for the events below; the suffix lists the parameter types in order, for
	/// example EventType_long_String_String is (score, category, errorDescription).
	/// </summary>
	public delegate void EventTypeNullArgs();
	public delegate void EventType_String(string s);
	public delegate void EventType_StringArray(string[] ss);
	public delegate void EventType_AchievementArray(Achievement[] ahs);
	public delegate void EventType_PlayerDataArray(PlayerData[] pds);

	public delegate void EventType_String_String(string s1, string s2);
	public delegate void EventType_String_float(string s, float f);
	public delegate void EventType_String_float_String(string s1, float f, string s2);
	public delegate void EventType_long_String(long l, string s);
	public delegate void EventType_long_String_String(long l, string s1, string s2);

	#endregion

	#region Define Event Handlers
	//event handler for game center authenticate... finished or failed.
	public static event EventTypeNullArgs onAuthenticateLocalPlayerFinished;
	public static event EventType_String   onFailedToAuthenticateLocalPlayer;

	// event handlers (for both retrieveFriends and loadPlayerData)
	public static event EventTypeNullArgs onLocalPlayerLoggedIn;
	public static event EventTypeNullArgs onLocalPlayerLoggedOut;

	// event handler for retrieveFriends
	public static event EventType_StringArray onRetrieveFriendsFinished;
	public static event EventType_String      onFailedToRetrieveFriends;

	// event handler for loadPlayerData
	public static event EventType_PlayerDataArray onLoadPlayerDataFinished;
	public static event EventType_String		  onFailedToLoadPlayerData;

	// event handler for retrieveBestScore
	public static event EventType_long_String  onRetrieveBestScoreFinished;
	public static event EventType_String_String onFailedToRetrieveBestScore;

	// event handler for reportScore
	public static event EventType_long_String onReportScoreFinished;	//event handler for report score.
	public static event EventType_long_String_String onFailedToReportScore;    //event handler for report score error.

	// event handler for leaderboard
	public static event EventTypeNullArgs onLeaderboardDismissed;

	// event handler for loadAchievements
	public static event EventType_AchievementArray onLoadAchievementsFinished;
	public static event EventType_String		   onFailedToLoadAchievements;

	// event handler for reportAchievement
	public static event EventType_String_float		  onReportAchievementFinished;
	public static event EventType_String_float_String onFailedToReportAchievement;

	// event handler for resetAchievements
	public static event EventTypeNullArgs onResetAchievementsFinished;
	public static event EventType_String  onFailedToResetAchievements;

	// event handler for achievement board
	public static event EventTypeNullArgs onAchievementsBoardDismissed;
    #endregion

	#region Define Methods and Variables
	/// <summary>
	/// The explicit values 0, 1 and 2 are what showLeaderboard passes on after casting to int, so
	/// reordering the members changes what is sent.
	/// </summary>
	public enum LeaderboardTimeScope
	{
		Today = 0,
		Week = 1,
		AllTime = 2
	}

	/// <summary>
	/// Immutable pair built by parsePlayerDataSequence from the first two fields of one record.
	/// </summary>
	public class PlayerData
	{
		public readonly string identifier;
		public readonly string alias;

		public PlayerData(string player_id, string player_alias) {
			identifier = player_id;
			alias  = player_alias;
		}
	}

	/// <summary>
	/// Progress for one achievement; once percentComplete reaches 100 the achievement counts as
	/// unlocked.
	/// </summary>
	public class Achievement {
		public readonly string identifier;

		private float m_percentComplete = 0f;
		private bool  m_isUnlocked      = false;

		public Achievement(string achievement_id, float achievement_percentComplete) {
			identifier      = achievement_id;
			percentComplete = achievement_percentComplete;
		}

		public float percentComplete {
			get { 
				return m_percentComplete; 
			}

			// Clamps and unlocks in one step: setting 150 stores 100 and sets m_isUnlocked, while
			// setting 40 stores 40 and leaves the flag as it was. Nothing ever clears
			// m_isUnlocked, so an unlocked achievement stays unlocked even if a lower value is set
			// later.
			set { 
				m_percentComplete = value;
				if (m_percentComplete >= 100f)
				{
					m_percentComplete = 100f;
					m_isUnlocked = true;
				}
			}
		}

		/// <summary>
		/// Read-only; the only way to change it is through the percentComplete setter.
		/// </summary>
		public bool isUnlocked {
			get { 
				return m_isUnlocked; 
			}
		}
	}

    #region Private DLLImport function (for iOS)
    /// <summary>
    /// Static fields are initialised in textual order, so initialPlugin runs before the fields
    /// below are assigned and must not read them.
    /// </summary>
    private static bool   m_isInitialed = initialPlugin();
    /// <summary>
    /// Last authentication state passed to OnPlayerAuthenticationChanged, used to raise logged-out
    /// only on a real transition.
    /// </summary>
    private static bool   lastIsAuthenticated = false;
    /// <summary>
    /// Record separator: splits the friend list, the player ids joined by loadPlayerData, and the
    /// player-data and achievement records.
    /// </summary>
    private static string m_separator0 = new string(new char[]{'\uFFFF'});
    /// <summary>
    /// Categories tracked by the best-score auto-update; null means the mode is off and its
    /// handlers are not attached.
    /// </summary>
    private static string[] m_leaderboardCategories = null;
    /// <summary>
    /// Best score per leaderboard category, filled by didRetrieveBestScore and emptied on reload or
    /// logout.
    /// </summary>
    private static Dictionary<string, Int64> m_bestScores = new Dictionary<string, Int64>();
    /// <summary>
    /// Guards setAchievementsAutoUpdate against attaching its handlers twice.
    /// </summary>
    private static bool m_bAchievementsAutoUpdate = false;
    private static bool m_isAchievementsUpdated = false;
    /// <summary>
    /// Field separator inside one record, such as id and alias, or id and percent.
    /// </summary>
    private static string m_separator1 = new string(new char[]{'\uFFFE'});
    /// <summary>
    /// Achievement cache keyed by identifier; a later entry with the same id replaces an earlier
    /// one.
    /// </summary>
    private static Dictionary<string, Achievement> m_achievements = new Dictionary<string, Achievement>();

    #endregion

    #region Public functions

    // Obtain easy to use information
    private static bool _isGameCenterAvailableGC() { return false; }
    /// <summary>
    /// Returns false in the Unity Editor without calling the platform check; every other public
    /// method builds on this result.
    /// </summary>
    public static bool isGameCenterAvailable() { return Application.isEditor ? false : _isGameCenterAvailableGC(); 
	}

	// Is Logged in.
    private static bool _isPlayerAuthenticatedGC() { return false; }
    /// <summary>
    /// Short-circuits, so the platform check runs only when Game Center is available.
    /// </summary>
    public  static bool isPlayerAuthenticated() { return isGameCenterAvailable() && _isPlayerAuthenticatedGC(); }

    private static bool _isPlayerUnderageGC() { return false; }
    public static bool isPlayerUnderage() { return isGameCenterAvailable() && _isPlayerUnderageGC(); }

    private static string _getPlayerIdOfLocalPlayerGC() { return string.Empty; }
    /// <summary>
    /// Gives an empty string rather than null when unavailable, so callers can test Length without
    /// a null check.
    /// </summary>
    public static string playerIdentifier() { return !isGameCenterAvailable() ? string.Empty : _getPlayerIdOfLocalPlayerGC(); }

    private static string _getPlayerAliasOfLocalPlayerGC() { return string.Empty; }
    public static string playerAlias() { return !isGameCenterAvailable() ? string.Empty : _getPlayerAliasOfLocalPlayerGC(); }

    private static void _registerForAuthenticationNotificationGC() { }

	/// <summary>
	/// Runs once, from the static initialiser of m_isInitialed, so authentication notifications are
	/// registered before any public method runs.
	/// </summary>
	private static bool initialPlugin() {
        if (isGameCenterAvailable()) {
            _registerForAuthenticationNotificationGC();
        }

        if (m_isInitialed) {
			m_isInitialed = true;
		}
		return true;
	}
    #endregion

    #region Authenticate Local Player
    private static void _authenticateLocalPlayerGC() { }
    public static void authenticateLocalPlayer() {
        // When unavailable, the failure event is raised synchronously, inside this call, rather
        // than later.
        if (!isGameCenterAvailable()) OnFailedToAuthenticateLocalPlayer("* authenticateLocalPlayer() is unavailable in Unity Editor!");
        else _authenticateLocalPlayerGC();
    }
    #endregion

    #region Callback function that casts into C# events

    // On Login show to user is finished.
    private static void OnAuthenticateLocalPlayerFinished() {
        Debug.Log("OnAuthenticateLocalPlayerFinished");
		// Raising an event that has no subscribers would throw NullReferenceException, hence this
		// check, repeated in every callback below.
		if (onAuthenticateLocalPlayerFinished != null) {
			onAuthenticateLocalPlayerFinished();
		}
	}
	
    // Authenticating is failed.
	private static void OnFailedToAuthenticateLocalPlayer(string errorDescription) {
        Debug.Log("OnFailedToAuthenticateLocalPlayer:" + errorDescription);
        if (onFailedToAuthenticateLocalPlayer != null) {
			onFailedToAuthenticateLocalPlayer(errorDescription);
		}
	}
	
    // Login out / Login in.
	private static void OnPlayerAuthenticationChanged(bool isAuthenticated) {
        Debug.Log("OnPlayerAuthenticationChanged:" + isAuthenticated);
        
        // A true value always raises logged-in, even when already logged in; false raises
        // logged-out only if the previous state was true, so repeated false calls stay silent.
        if (isAuthenticated) {
            Debug.Log("=> OnPlayerAuthenticationChanged: onLocalPlayerLoggedIn");
			if (onLocalPlayerLoggedIn != null) {
				onLocalPlayerLoggedIn();
			}
		}
        else if (lastIsAuthenticated) {
            Debug.Log("=> OnPlayerAuthenticationChanged: onLocalPlayerLoggedOut");
			if (onLocalPlayerLoggedOut != null) {
				onLocalPlayerLoggedOut();
			}
		}
        // Recorded after the events fire, so handlers that run during this call still see the
        // previous state.
        lastIsAuthenticated = isAuthenticated;
    }
	#endregion
	
	#region Retrieve Friends
    private static void _retrieveFriendsGC() { }
    public static void retrieveFriends() { 
		if (!isGameCenterAvailable()) OnFailedToRetrieveFriends("* retrieveFriends() is unavailable in Unity Editor!"); 
		else _retrieveFriendsGC();
	}
	
	private static void OnRetrieveFriendsFinished(string friendsSequence) {
        Debug.Log("OnRetrieveFriendsFinished");
        if (onRetrieveFriendsFinished != null) {
			// The string is parsed only when someone is subscribed; an empty sequence gives an
			// empty array.
			onRetrieveFriendsFinished(parseFriendsSequence(friendsSequence));
		}
	}
	private static void OnFailedToRetrieveFriends(string errorDescription){
        Debug.Log("OnFailedToRetrieveFriends:" + errorDescription);
        if (onFailedToRetrieveFriends != null) {
			onFailedToRetrieveFriends(errorDescription);
		}
	}
	#endregion

	#region Load Player Data
    private static void _loadPlayerDataGC (string identifiersSequence) { }
    public static void loadPlayerData(string[] playersId) {
		// The ids are sent as one string joined with m_separator0, for example "a", "b" becomes a,
		// the separator, then b; a null array reaches String.Join only in the available branch.
		if (!isGameCenterAvailable()) OnFailedToLoadPlayerData("* loadPlayerData() is unavailable in Unity Editor!");
		else  _loadPlayerDataGC (String.Join(m_separator0, playersId));
	}
	
	private static void OnLoadPlayerDataFinished (string playerDataSequence){
        Debug.Log("OnLoadPlayerDataFinished");
        if (onLoadPlayerDataFinished != null) {
			onLoadPlayerDataFinished(parsePlayerDataSequence(playerDataSequence));
		}
	}
	private static void OnFailedToLoadPlayerData (string errorDescription){
        Debug.Log("OnFailedToLoadPlayerData:" + errorDescription);
        if (onFailedToLoadPlayerData != null) {
			onFailedToLoadPlayerData(errorDescription);
		}
	}
	#endregion
	
	#region Retrieve Best Score
    private static void _retrieveBestScoreGC (string category) { }
    public static void retrieveBestScore(string category) {
		if (!isGameCenterAvailable()) OnFailedToRetrieveBestScore(category, "* retrieveBestScore() is unavailable in Unity Editor!");
		else _retrieveBestScoreGC(category);
	}

	private static void OnRetrieveBestScoreFinished(Int64 score, string category) {
        Debug.Log("OnRetrieveBestScoreFinished:" + category + " # " + score);
        if (onRetrieveBestScoreFinished != null) {
			onRetrieveBestScoreFinished(score, category);
		}
	}
	private static void OnFailedToRetrieveBestScore(string category, string errorDescription) {
        Debug.Log("OnFailedToRetrieveBestScore(" + category + "):" + errorDescription);
        if (onFailedToRetrieveBestScore != null) {
			onFailedToRetrieveBestScore(category, errorDescription);
		}
	}
	#endregion
	
	#region Report Score
    private static void _reportScoreGC(Int64 score, string category) { }
    public static void reportScore(Int64 score, string category) {
		if (!isGameCenterAvailable()) OnFailedToReportScore(score, category, "* reportScore() is unavailable in Unity Editor!");
		else _reportScoreGC(score, category);
	}
	
	private static void OnReportScoreFinished(Int64 score, string category) {
        Debug.Log("OnReportScoreFinished(" + score + " for " + category + ")");
        if (onReportScoreFinished != null) {
			onReportScoreFinished(score, category);
		}
	}
	private static void OnFailedToReportScore(Int64 score, string category, string errorDescription) {
        Debug.Log("OnFailedToReportScore(" + score + " for " + category + "):" + errorDescription);
        if (onFailedToReportScore != null) {
			onFailedToReportScore(score, category, errorDescription);
		}
	}
	#endregion

	#region Show Leaderboard
    private static void _showLeaderboardWithCategoryAndTimeScopeGC(string category, int timeScope) { }
    private static void _showLeaderboardWithCategoryGC(string category) { }
    /// <summary>
    /// Passes a null category through to the platform call.
    /// </summary>
    public static void showLeaderboard() { showLeaderboard(null); }
    public static void showLeaderboard(string category) { 
		// When unavailable, the dismissed event fires at once, so code waiting for the board to
		// close still gets its callback.
		if (!isGameCenterAvailable()) OnLeaderboardDismissed();
		else _showLeaderboardWithCategoryGC(category);
	}
	public static void showLeaderboard(string category, GameCenterPlugin.LeaderboardTimeScope timeScope) {
		// Same immediate-dismiss path as the single-argument overload; the time scope is sent as
		// its enum number.
		if (!isGameCenterAvailable()) OnLeaderboardDismissed();
		else _showLeaderboardWithCategoryAndTimeScopeGC(category, (int)timeScope);
	}

	static void OnLeaderboardDismissed() {
        Debug.Log("OnLeaderboardDismissed");
        if (onLeaderboardDismissed != null) {
			onLeaderboardDismissed();
		}
	}
	#endregion

	#region Load Achievements
    private static void _loadAchievementsGC() { }
    public static void loadAchievements(){
		// The video game could set up a certain isAchievementsUpdated flag that should be here get RESET 
		// in your called method.
		isAchievementsUpdated = false;
		if (!isGameCenterAvailable()) OnFailedToLoadAchievements("* loadAchievements() is unavailable in Unity Editor!");
		else _loadAchievementsGC();
	}
	
	private static void OnLoadAchievementsFinished(string achievementsSequence) {
        Debug.Log("OnLoadAchievementsFinished");
        if (onLoadAchievementsFinished != null) {
			onLoadAchievementsFinished(parseAchievementsSequence(achievementsSequence));
		}
	}
	private static void OnFailedToLoadAchievements(string errorDescription) {
        Debug.Log("OnFailedToLoadAchievements:" + errorDescription);
        if (onFailedToLoadAchievements != null) {
			onFailedToLoadAchievements(errorDescription);
		}
	}
	#endregion

	#region Report Achievement
    private static void _reportAchievementGC(string identifier, float percentComplete) { }
    public static void reportAchievement(string identifier){
		// A one-argument report means fully complete, which also unlocks it in the cache through
		// didReportAchievement.
		reportAchievement(identifier, 100f);
	}

	public static void reportAchievement(string identifier, float percentComplete){
        if (!isGameCenterAvailable()) OnFailedToReportAchievement(identifier, percentComplete, "* reportAchievement() is unavailable in Unity Editor!");
		else _reportAchievementGC(identifier, percentComplete);
	}
	
	private static void OnReportAchievementFinished(string identifier, float percentComplete){
        Debug.Log("OnReportAchievementFinished(" + identifier + ", " + percentComplete + "%)");
        if (onReportAchievementFinished != null) {
			onReportAchievementFinished(identifier, percentComplete);
		}
	}
	
	private static void OnFailedToReportAchievement (string identifier, float percentComplete, string errorDescription){
        Debug.Log("OnFailedToReportAchievement(" + identifier + ", " + percentComplete + "%):" + errorDescription);
        if (onFailedToReportAchievement != null) {
			onFailedToReportAchievement(identifier, percentComplete, errorDescription);
		}
	}
	#endregion
	
	#region Reset Achievements
    private static void _resetAchievementsGC() { }
    public static void resetAchievements() {
		if (!isGameCenterAvailable()) OnFailedToResetAchievements("* resetAchievements() is unavailable in Unity Editor!");
		else _resetAchievementsGC();
	}
	
	private static void OnResetAchievementsFinished() {
        Debug.Log("OnResetAchievementsFinished");
        if (onResetAchievementsFinished != null) {
			onResetAchievementsFinished();
		}
	}
	private static void OnFailedToResetAchievements(string errorDescription) {
        Debug.Log("OnFailedToResetAchievements:" + errorDescription);
        if (onFailedToResetAchievements != null) {
			onFailedToResetAchievements(errorDescription);
		}
	}
	#endregion
	
	#region Show Achievements
    private static void _showAchievementsGC() { }
    public static void showAchievements() { 
		if (!isGameCenterAvailable()) OnAchievementsBoardDismissed();
		else _showAchievementsGC();
	}

	private static void OnAchievementsBoardDismissed() {
        Debug.Log("OnAchievementsBoardDismissed");
        if (onAchievementsBoardDismissed != null) {
			onAchievementsBoardDismissed();
		}
	}
	#endregion
    #endregion


	private static string[] parseFriendsSequence(string friendsSequence){
        // An empty string would otherwise split into one empty name, so it maps to an empty array;
        // "a", the separator, then "b" gives ["a","b"].
        return (friendsSequence.Length > 0) ? friendsSequence.Split(m_separator0.ToCharArray()) : new string[0];
	}
	
	private static PlayerData[] parsePlayerDataSequence(string playerDataSequences) {
        // Sized by the number of records; records that are too short are skipped, and the array is
        // trimmed afterwards.
        string []sequences = playerDataSequences.Split (m_separator0.ToCharArray ());
        int count = sequences.Length;
		char[] separator1 = m_separator1.ToCharArray ();
		PlayerData[] playersData = new PlayerData[count];
        
        int dataCount = 0;
        
		foreach(string sequence in sequences) {
			string[] tmp = sequence.Split (separator1);
			Debug.Log ("extracting data, length = " + tmp.Length);
			// A record needs at least id and alias; an empty input splits into one empty record of
			// length 1 and is skipped, and any fields after the second are ignored.
			if (tmp.Length > 1) {
				Debug.Log ("--> got player id: " + tmp [0] + " alias: " + tmp[1]);
				playersData [dataCount] = new PlayerData (tmp [0], tmp [1]);
                dataCount++;
			}
		}
        
		// Trims unused slots so no null entries reach subscribers: three records with one
		// malformed gives a length of 2.
		Array.Resize(ref playersData, dataCount);
		// After the resize the array is already empty when dataCount is 0, so both branches return
		// an empty array in that case.
		return (dataCount > 0) ? playersData : new PlayerData[0];
	}

    public static void setBestScoresAutoUpdate(string[] leaderboardCategories) {
        if (!isGameCenterAvailable())
        {
            Debug.LogWarning("* setBestScoresAutoUpdate: Unavailable!");
            return;
        }

        // A null or empty array turns the mode off; anything else turns it on or replaces the
        // category list.
        if (leaderboardCategories != null && leaderboardCategories.Length > 0) {
			// Handlers are attached only on the first enable, so later calls only swap the list
			// and never subscribe the same handler twice.
			if (m_leaderboardCategories == null) {
				Debug.Log ("setBestScoresAutoUpdate: Enable");
				onLocalPlayerLoggedIn += loadBestScores;
				onLocalPlayerLoggedOut += didResetBestScores;

				onRetrieveBestScoreFinished += didRetrieveBestScore;
				onReportScoreFinished += didReportScore;
				// If the player is already logged in, no logged-in event will come, so the scores
				// are loaded right away.
				if (isPlayerAuthenticated ()) {
					loadBestScores ();
				}
			}
			m_leaderboardCategories = leaderboardCategories;
		} 
        else {
            Debug.Log("setBestScoresAutoUpdate: Disable");
			// Removing a handler that is not attached does nothing, so disabling twice is
			// harmless.
			onLocalPlayerLoggedIn -= loadBestScores;
			onLocalPlayerLoggedOut -= didResetBestScores;
			
			onRetrieveBestScoreFinished -= didRetrieveBestScore;
			onReportScoreFinished -= didReportScore;
			m_leaderboardCategories = null;
		}
	}
	
	public static Int64 getBestScore(string category) {
        // Returns 0 for a category that is not loaded or not tracked, so 0 cannot tell "no score"
        // apart from a score of 0; a null category throws from ContainsKey.
        return m_bestScores.ContainsKey(category) ? m_bestScores[category] : 0;
	}

	private static void loadBestScores() {
        Debug.Log("loadBestScores");
        if (m_leaderboardCategories != null && m_leaderboardCategories.Length > 0) {
			// Clears first so scores from a removed category or a previous player do not survive;
			// the cache then refills one category per callback.
			m_bestScores.Clear ();
			foreach (string category in m_leaderboardCategories) {
				retrieveBestScore(category);
			}
		}
	}
	
	private static void didRetrieveBestScore(Int64 score, string category) {
        Debug.Log("didRetrieveBestScore(" + score + " for " + category + ")");
        // The indexer adds or overwrites, so a repeated result for one category keeps only the
        // latest value.
        m_bestScores[category] = score;
	}

	private static void didResetBestScores() {
        Debug.Log("didResetBestScores");
        m_bestScores.Clear();
	}
	
	private static void didReportScore(Int64 score, string category) {
        Debug.Log("didReportScore(" + score + " for " + category + ")");
        // After a successful report, the best score is fetched again instead of being compared
        // locally, so the cache follows the server value.
        retrieveBestScore(category);
	}

    public static void setAchievementsAutoUpdate(bool bEnable)
    {
        if (!isGameCenterAvailable())
        {
            Debug.LogWarning("* setAchievementsAutoUpdate: Unavailable!");
            return;
        }

        if (bEnable)
        {
            // Enabling twice is a no-op; unlike best scores, disabling always runs its removals.
            if (!m_bAchievementsAutoUpdate)
            {
                Debug.Log("setAchievementsAutoUpdate: Enable");
                m_bAchievementsAutoUpdate = true;
                
                // loadAchievements fits EventTypeNullArgs, so each login reloads the cache and
                // resets isAchievementsUpdated.
                onLocalPlayerLoggedIn += loadAchievements;
                onLocalPlayerLoggedOut += didResetAchievements;
                
                onReportAchievementFinished += didReportAchievement;
                onResetAchievementsFinished += didResetAchievements;
                onLoadAchievementsFinished += didLoadAchievements;
                // Covers the case where login happened before this mode was enabled.
                if (isPlayerAuthenticated())
                {
                    loadAchievements();
                }
            }
        }
        else
        {
            Debug.Log("setAchievementsAutoUpdate: Disable");
            m_bAchievementsAutoUpdate = false;
            
            onLocalPlayerLoggedIn -= loadAchievements;
            onLocalPlayerLoggedOut -= didResetAchievements;
            
            onReportAchievementFinished -= didReportAchievement;
            onResetAchievementsFinished -= didResetAchievements;
            onLoadAchievementsFinished -= didLoadAchievements;
        }
    }
    
    public static bool isAchievementsUpdated
    {
        get { return m_isAchievementsUpdated; }
        // Private setter: only loadAchievements (false) and didLoadAchievements (true) change it.
        private set { m_isAchievementsUpdated = value; }
    }

    public static int achievementCounts { get { return m_achievements.Count; } }
    public static bool isAchievementUnlocked(string identifier)
    {
        // Unknown identifiers report false rather than throwing.
        return m_achievements.ContainsKey(identifier) ? m_achievements[identifier].isUnlocked : false;
    }
    
    private static void didLoadAchievements(Achievement[] achievements)
    {
        Debug.Log ("didLoadAchievements");
        // Replaces the whole cache with the loaded list, so achievements missing from it are
        // dropped.
        m_achievements.Clear ();
        foreach (Achievement achievement in achievements) {
            m_achievements[achievement.identifier] = achievement;
        }
        isAchievementsUpdated = true;
    }
    private static void didResetAchievements()
    {
        Debug.Log ("didResetAchievements");
        m_achievements.Clear ();
    }
    private static void didReportAchievement(string identifier, float newPercentComplete)
    {
        Debug.Log("didReportAchievement");
        // An unknown id is added with the reported value; a known one only ever moves up, so
        // reporting 30 after 60 keeps 60.
        if (!m_achievements.ContainsKey(identifier))
        {
            m_achievements[identifier] = new Achievement(identifier, newPercentComplete);
        }
        else
        {
            Achievement targetAchievement = m_achievements[identifier];
            // Lower or equal reports are ignored, which keeps progress from going backwards and
            // keeps an unlock in place.
            if (targetAchievement.percentComplete < newPercentComplete)
            {
                targetAchievement.percentComplete = newPercentComplete;
            }
        }
    }
    
    private static Achievement[] parseAchievementsSequence(string achievementsSequence){
        
        // Same record and field layout as parsePlayerDataSequence, with the second field holding
        // percentComplete as text.
        string []sequences = achievementsSequence.Split (m_separator0.ToCharArray ());
        int count = sequences.Length;
        
        char[] separator1 = m_separator1.ToCharArray ();
        Achievement[] achievements = new Achievement[count];
        
        int dataCount = 0;
        
        foreach(string sequence in sequences) {
            string[] tmp = sequence.Split (separator1);
            Debug.Log ("extracting data, length = " + tmp.Length);
            if (tmp.Length > 1) {
                Debug.Log ("--> got achievement id: " + tmp [0] + " percentComplete: " + tmp[1]);
                // Convert.ToSingle parses with the current culture and throws FormatException on
                // text it cannot read; values of 100 or more arrive as unlocked.
                achievements [dataCount] = new Achievement(tmp [0], Convert.ToSingle(tmp [1]));
                dataCount++;
            }
        }
        
        // Drops the slots of skipped records, so an input with no valid record yields an empty
        // array.
        Array.Resize(ref achievements, dataCount);
        return (dataCount > 0) ? achievements : new Achievement[0];
    }
}
