using UnityEngine;

public class GameCenterMultiplayerPlugin
{
    #region Events Definition
    /// <summary>
    /// EventType_CallbackGoupNull - Event for Handling Callback with Null Arguments
    /// </summary>
    public delegate void EventTypeNullArgs();
    /// <summary>
    /// EventType_CallbackGroup2 - Event for Handling Callback with 1 String Argument
    /// </summary>
    public delegate void EventType_String(string s);
    /// <summary>
    /// EventType_CallbackGroup3 - Event for Handling Callback with 1 StringArray Argument
    /// </summary>
    public delegate void EventType_StringArray(string[] ss);
    /// <summary>
    /// EventType_CallbackGroup4 - Event for Handling Callback with 1 StringArray & 1 Integer Argument
    /// </summary>
    public delegate void EventType_StringArray_Int(string[] ss, int u);
    /// <summary>
    /// EventType_CallbackGroup5 - Event for Handling Callback with 1 String & 1 Integer & 1 StringArray & 1 Integer Argument
    /// </summary>
    public delegate void EventType_String_Int_StringArray_Int(string s, int i1, string[] ss, int i2);
    /// <summary>
    /// EventType_CallbackGroup6 - Event for Handling Callback with 2 String Arguments
    /// </summary>
    public delegate void EventType_String_String(string s1, string s2);
    #endregion
    
    //1. Activate MatchmakerPlugin after player's authenticated
    private static bool sbInitialed = initialPlugin();
    
    #region Events
    /// <summary>
    /// Triggered (1) while I'm about to find another match and under an existed match; (2) OR while someone about to challenge me to start a new match.
    /// 
    /// 1. In the first scenario, I would like to find other players to start a new match;
    /// And I have found/chosen #k players to challenge, which players, including me, will be put into a new match.
    /// At this moment, I need to invite the #k-1 players to join this new match;
    /// Moreover, this new match will be notified only if these #k-1 players have accepted my invitation.
    /// 
    /// 2. In the second scenario, someone would challenge me to start a new match under an existed match;
    /// Once I accepted this challenge, I am put into a new match with these players. (Including that player challeges me.)
    /// </summary>
    public static event GameCenterMultiplayerPlugin.EventTypeNullArgs onAcceptedInvite;
    /// <summary>
    /// Triggered while someone about to challenge me to start a new match under an existed match.
    /// This event handler will receive a ID list of players which should be included in this new match.
    /// </summary>
    public static event GameCenterMultiplayerPlugin.EventType_StringArray onPlayersToInvite;
    /// <summary>
    /// Triggered while player presses "CANCEL" button
    /// </summary>
    public static event GameCenterMultiplayerPlugin.EventTypeNullArgs onMatchmakerWasCancelled;
    /// <summary>
    /// Triggered whild match-making had a error
    /// </summary>
    public static event GameCenterMultiplayerPlugin.EventType_String onMatchmakerDidFail;
    /// <summary>
    /// Triggered when match-making is finished (All players have connected to the server)
    /// This event handler will receive a ID list of players in the match and the number of 
    /// player you are expecting to receive.
    /// </summary>
    public static event GameCenterMultiplayerPlugin.EventType_StringArray_Int onMatchmakerFoundMatch;
    /// <summary>
    /// Triggered when one of player's connection state changes during a multiplayer session
    /// This event handler will receive a ID list of players in the match and the 
    /// player's id who is state changed and new state of player and the number 
    /// of player you are expecting to receive.
    /// </summary>
    public static event GameCenterMultiplayerPlugin.EventType_String_Int_StringArray_Int onMatchPlayerDidChangeState;
    /// <summary>
    /// Triggered when connection with certain player failed during a multiplayer session
    /// </summary>
    public static event GameCenterMultiplayerPlugin.EventType_String_String onMatchConnectionWithPlayerFailed;
    /// <summary>
    /// Triggered when match has failed - not handled
    /// </summary>
    public static event GameCenterMultiplayerPlugin.EventType_String onMatchDidFailWithError;
    /// <summary>
    /// Triggered when received a message from another player
    /// </summary>
    public static event GameCenterMultiplayerPlugin.EventType_String_String onMatchDidReceiveData;
    /// <summary>
    /// Triggered when got connected player in Voice Chat
    /// </summary>
    public static event GameCenterMultiplayerPlugin.EventType_String_String onVoiceChatPlayerConnected;
    /// <summary>
    /// Triggered when got disconnected player in Voice Chat
    /// </summary>
    public static event GameCenterMultiplayerPlugin.EventType_String_String onVoiceChatPlayerDisconnected;
    #endregion
    
    private static void OnAcceptedInvite()
    {
        Debug.Log("OnAcceptedInvite");
        if (GameCenterMultiplayerPlugin.onAcceptedInvite != null)
        {
            GameCenterMultiplayerPlugin.onAcceptedInvite();
        }
    }
    
    private static void OnPlayersToInvite(string playerIdsSequence)
    {
        Debug.Log("OnPlayersToInvite");
        if (GameCenterMultiplayerPlugin.onPlayersToInvite != null)
        {
            GameCenterMultiplayerPlugin.onPlayersToInvite(parsePlayerIdsSequence(playerIdsSequence));
        }
    }

    #region showMatchmaker()

    //Only run in iPhone
    private static void _showMatchmakerGCM(int minPlayers, int maxPlayers, uint playerGroup, uint playerAttributes)
    {

    }
    
    /// <summary>
    /// showMatchmaker() - Find other friends on Game Center and Play together Use this interface when you
    /// need maximum control over the multiplayer interface
    /// Main thread only.
    /// </summary>

	/// <param name="minPlayers">Minimum Players.</param>
	/// <param name="maxPlayers">Max players.</param>
	public static void showMatchmaker(int minPlayers, int maxPlayers)
    {
        showMatchmaker(minPlayers, maxPlayers, 0, 0);
    }
    
    /// <summary>
    /// showMatchmaker() - Find Random Game Center Users and Play together Use this interface when you need
    /// maximum control over the multiplayer interface
    /// Main thread only.
    /// </summary>
    /// <param name="minPlayers">Minimum Players.</param>
    /// <param name="maxPlayers">Max players.</param>
    /// <param name="playerGroup">Player group.</param>
    /// <param name="playerAttributes">Player attributes.</param>
    public static void showMatchmaker(int minPlayers, int maxPlayers, uint playerGroup, uint playerAttributes)
    {
        if (!GameCenterPlugin.isPlayerAuthenticated())
        {
            GameCenterMultiplayerPlugin.OnMatchmakerDidFail("* showMatchmaker() is unavailable!");
            return;
        }
        
        GameCenterMultiplayerPlugin._showMatchmakerGCM(minPlayers, maxPlayers, playerGroup, playerAttributes);
    }
    #endregion

    private static void OnMatchmakerWasCancelled()
    {
        Debug.Log("OnMatchmakerWasCancelled");
        if (GameCenterMultiplayerPlugin.onMatchmakerWasCancelled != null)
        {
            GameCenterMultiplayerPlugin.onMatchmakerWasCancelled();
        }
    }
    
    private static void OnMatchmakerDidFail(string errorDescription)
    {
        Debug.Log("OnMatchmakerDidFail:" + errorDescription);
        if (GameCenterMultiplayerPlugin.onMatchmakerDidFail != null)
        {
            GameCenterMultiplayerPlugin.onMatchmakerDidFail(errorDescription);
        }
    }
    
    private static void OnMatchmakerFoundMatch(string playerIdsSequence, int expectedPlayerCount)
    {
        Debug.Log("OnMatchmakerFoundMatch");
        if (GameCenterMultiplayerPlugin.onMatchmakerFoundMatch != null)
        {
            GameCenterMultiplayerPlugin.onMatchmakerFoundMatch(parsePlayerIdsSequence(playerIdsSequence), expectedPlayerCount);
        }
    }

    #region disconnectFromMatch()
    //Only run in iPhone
    private static void _disconnectFromMatchGCM()
    {}
    
    /// <summary>
    /// disconnectFromMatch() - Disconnect from match.
    /// </summary>
    public static void disconnectFromMatch()
    {
        if (!GameCenterPlugin.isGameCenterAvailable())
        {
            return;
        }
        
        _disconnectFromMatchGCM();
    }
    #endregion
    
    private static void OnMatchPlayerDidChangeState(string playerId, int state, string playerIdsSequence, int expectedPlayerCount)
    {
        Debug.Log("OnMatchPlayerDidChangeState:" + playerId + "#" + state + "#..#" + expectedPlayerCount);
        if (GameCenterMultiplayerPlugin.onMatchPlayerDidChangeState != null)
        {
            GameCenterMultiplayerPlugin.onMatchPlayerDidChangeState(playerId, state, parsePlayerIdsSequence(playerIdsSequence), expectedPlayerCount);
        }
    }
    
    private static void OnMatchConnectionWithPlayerFailed(string playerId, string errorDescription)
    {
        Debug.Log("OnMatchConnectionWithPlayerFailed:" + playerId + "#" + errorDescription);
        if (GameCenterMultiplayerPlugin.onMatchConnectionWithPlayerFailed != null)
        {
            GameCenterMultiplayerPlugin.onMatchConnectionWithPlayerFailed(playerId, errorDescription);
        }
    }
    
    private static void OnMatchDidFailWithError(string errorDescription)
    {
        Debug.Log("OnMatchDidFailWithError:" + errorDescription);
        if (GameCenterMultiplayerPlugin.onMatchDidFailWithError != null)
        {
            GameCenterMultiplayerPlugin.onMatchDidFailWithError(errorDescription);
        }
    }
    
    private static void OnMatchDidReceiveData(string message, string fromPlayerId)
    {
        if (GameCenterMultiplayerPlugin.onMatchDidReceiveData != null)
        {
            GameCenterMultiplayerPlugin.onMatchDidReceiveData(message, fromPlayerId);
        }
    }
    
    
    #region sendMessage()
    private static string _sendMessageToPeersGCM(string playerIdsSequence, string message, bool reliably)
	{
        return "* sendMessage() is unavailable!";
	}
    /// <summary>
    /// sendMessage() - Send data to other all players in the match
    /// </summary>
    /// <returns>The message.</returns>
    /// <param name="message">Message.</param>
    /// <param name="reliably">Reliably.</param>
    public static string sendMessage(string message, bool reliably )
    {
        return sendMessage(null, message, reliably);
    }
    /// <summary>
    /// sendMessage() - Send data to the specified players in the match
    /// </summary>
    /// <returns>The message.</returns>
    /// <param name="playerIds">Player identifiers.</param>
    /// <param name="message">Message.</param>
    /// <param name="reliably">Reliably.</param>
    public static string sendMessage(string[] playerIds, string message, bool reliably )
    {
        if (!GameCenterPlugin.isPlayerAuthenticated())
        {
            return "* sendMessage() is unavailable!";
        }
        
        string playerIdsSequence = null;
        if (playerIds != null)
        {
            playerIdsSequence = string.Join(m_separator0, playerIds);
        }
        
        return _sendMessageToPeersGCM(playerIdsSequence, message, reliably);
    }
    #endregion

    #region isVoiceChatAvailable()
    private static bool _isVoiceChatAvailableGCM()
    {
        return false;
    }
    /// <summary>
/// isVoiceChatAvailable() - Check if Game Center voice chat is available
/// </summary>
public static bool isVoiceChatAvailable()
    {
        return GameCenterPlugin.isPlayerAuthenticated() && _isVoiceChatAvailableGCM();
    }
    #endregion
    
    #region startVoiceChat()
    private static bool _startVoiceChatGCM(string channelName)
    {
        return false;
    }
    /// <summary>
    /// startVoiceChat() - Start a voice chat that all players in the match can join
    /// </summary>
    /// <returns>True if request sent successfully, false otherwise.</returns>
    public static bool startVoiceChat()
    {
        return GameCenterMultiplayerPlugin.startVoiceChat(null);
    }

    /// <summary>
    /// startVoiceChat() - Start a voice chat with a given channel name that all 
    /// players in the match can join
    /// </summary>
    /// <returns>True if request sent successfully, false otherwise.</returns>
    /// <param name="channelName">The Voice Chat's name. You can define your own, but if you want other 
    /// players join your voice chat, you have to clarify this channel's name.</param>
    public static bool startVoiceChat(string channelName)
    {
        if (!isVoiceChatAvailable())
        {
            return false;
        }
        
        return _startVoiceChatGCM(channelName);
    }
    #endregion

    private static void OnVoiceChatPlayerConnected(string playerId, string channelName)
    {
        Debug.Log("OnVoiceChatPlayerConnected:" + playerId + "#" + channelName);
        if (GameCenterMultiplayerPlugin.onVoiceChatPlayerConnected != null)
        {
            GameCenterMultiplayerPlugin.onVoiceChatPlayerConnected(playerId, channelName);
        }
    }
    
    private static void OnVoiceChatPlayerDisconnected(string playerId, string channelName)
    {
        Debug.Log("OnVoiceChatPlayerDisconnected:" + playerId + "#" + channelName);
        if (GameCenterMultiplayerPlugin.onVoiceChatPlayerDisconnected != null)
        {
            GameCenterMultiplayerPlugin.onVoiceChatPlayerDisconnected(playerId, channelName);
        }
    }

    #region stopVoiceChat()
    private static void _stopVoiceChatGCM(string channelName)
    {}
    /// <summary>
    /// stopVoiceChat() - Stop the current voice chat
    /// </summary>
    public static void stopVoiceChat()
    {
        GameCenterMultiplayerPlugin.stopVoiceChat(null);
    }
    
    /// <summary>
    /// stopVoiceChat() - Stop the voice chat that has a given channel name
    /// </summary>
    /// <param name="channelName">The Voice Chat's name. You can define your own, but if you want other 
    /// players join your voice chat, you have to clarify this channel's name.</param>
    public static void stopVoiceChat(string channelName)
    {
        if (!isVoiceChatAvailable())
        {
            return;
        }
        
        _stopVoiceChatGCM(channelName);
    }
    #endregion

    #region enableMicrophone()
    private static void _enableMicrophoneGCM(string channelName, bool shouldEnable)
    {}
    /// <summary>
    /// enableMicrophone() - Control microphone on or off
    /// </summary>
    /// <param name="shouldEnable">(boolean) ON or OFF mircophone.</param>
    public static void enableMicrophone(bool shouldEnable)
    {
        GameCenterMultiplayerPlugin.enableMicrophone(null, shouldEnable);
    }
    /// <summary>
    /// enableMicrophone() - Control microphone on or off
    /// </summary>
    /// <param name="channelName">The Voice Chat's name. You can define your own, but if you want other 
    /// players join your voice chat, you have to clarify this channel's name.</param>
    /// <param name="shouldEnable">(boolean) ON or OFF</param>
    public static void enableMicrophone(string channelName, bool shouldEnable)
    {
        if (!isVoiceChatAvailable())
        {
            return;
        }
        
        _enableMicrophoneGCM(channelName, shouldEnable);
    }
    #endregion

    #region setVolume()
    private static void _setVolumeGCM(string channelName, float volume)
    {}
    /// <summary>
    /// setVolume() - Set the volume of all players in the current voice chat
    /// </summary>
    /// <param name="volume">Volume, a float value between 0.0 and 1.0.</param>
    public static void setVolume(float volume)
    {
        GameCenterMultiplayerPlugin.setVolume(null, volume);
    }
    /// <summary>
    /// setVolume() - Set the volume of all players in the voice chat with a given channel name
    /// </summary>
    /// <param name="channelName">The Voice Chat's name. You can define your own, but if you want other 
    /// players join your voice chat, you have to clarify this channel's name.</param>
    /// <param name="volume">(float) The volume value between 0.0 and 1.0</param>
    public static void setVolume(string channelName, float volume)
    {
        if (!isVoiceChatAvailable())
        {
            return;
        }
        
        _setVolumeGCM(channelName, volume);
    }
    #endregion

    #region setMute()
    private static void _setMuteGCM(string channelName, string playerId, bool shouldMute)
    {}
    /// <summary>
    /// setMute() - Mute one player's voice chat
    /// </summary>
    /// <param name="playerId">Player id.</param>
    /// <param name="shouldMute">(boolean) ON or OFF</param>
    public static void setMute(string playerId, bool shouldMute)
    {
        GameCenterMultiplayerPlugin.setMute(null, playerId, shouldMute);
    }
    /// <summary>
    /// setMute() - Mute one player's voice chat
    /// </summary>
    /// <param name="channelName">The Voice Chat's name. You can define your own, but if you want other 
    /// players join your voice chat, you have to clarify this channel's name.</param>
    /// <param name="playerId">(String) The player's id which you are requesting.</param>
    /// <param name="shouldMute">(boolean) ON or OFF</param>
    public static void setMute(string channelName, string playerId, bool shouldMute)
    {
        if (!isVoiceChatAvailable())
        {
            return;
        }
        
        _setMuteGCM(channelName, playerId, shouldMute);
    }
    #endregion

    #region setInvitationHandler()
    private static void _setInvitationHandlerGCM()
    {}
    private static void doSetInvitationHandler()
    {
        GameCenterPlugin.onAuthenticateLocalPlayerFinished -= doSetInvitationHandler;

        if (!GameCenterPlugin.isPlayerAuthenticated())
        {
            GameCenterPlugin.onAuthenticateLocalPlayerFinished += doSetInvitationHandler;
        }
        else
        {
            if (!Application.isEditor)
            {
                _setInvitationHandlerGCM();
            }
        }
    }
   #endregion

    //2. Before this plugin is activated, player must be authenticated.
    private static bool initialPlugin()
    {
        Debug.Log("GameCenterMultiplayer:initialPlugin");

        GameCenterMultiplayerPlugin.doSetInvitationHandler();
        
        if (GameCenterMultiplayerPlugin.sbInitialed)
        {
            GameCenterMultiplayerPlugin.sbInitialed = true;
        }
        
        return true;
        }

    private static string m_separator0 = new string(new char[] { (char)0xFFFF });
    private static string[] parsePlayerIdsSequence(string playerIdsSequence)
    {
        return playerIdsSequence.Length > 0 ? playerIdsSequence.Split(GameCenterMultiplayerPlugin.m_separator0.ToCharArray()) : new string[0];
    }

    #region Player States Definition in multiplayer session
    /// <summary>
    /// Connection State of Player in Multiplayer session
    /// </summary>
    public enum PlayerState
    {
        /// <summary>
        /// Unknown connection state.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Can be exchanged data in multiplayer session.
        /// </summary>
        Connected = 1,
        /// <summary>
        /// Cannot be exchanged data in multiplayer session.
        /// </summary>
        Disconnected = 2
    }
    #endregion
}
