/*
 * Puts two GameKit transports behind one static API: a peer-to-peer session (Bluetooth) and a Game
 * Center multiplayer match. showPeerPicker, showMatchmaker and incoming invites all go through
 * setup. setup unhooks every transport handler, tears down any current session, subscribes the
 * chosen plugin's events and points the send delegate at that plugin. Plugin callbacks funnel into
 * a few private handlers that update the shared static state (connected flag, local id, remote
 * ids, logical host) before raising this class's public events. The logical host is the smallest
 * id after sorting, so peers holding the same id set agree on one host without exchanging
 * messages.
 */
using System.Collections.Generic;
using UnityEngine;

#region Note
// // This Script For GameKit Networking
#endregion

public class GameKitNetwork {
	#region Unity Object
	/// <summary>
	/// Static initializers run in declaration order, so initialPlugin runs when the type is first
	/// initialized, before the status fields below get their values; it touches none of them.
	/// </summary>
	private static bool m_bInited = initialPlugin();
	#endregion
		
	#region Status
	private static bool m_isConnected = false;
	private static ConnectionType m_connectionType = ConnectionType.Bluetooth;
	private static string m_localId = string.Empty;
	/// <summary>
	/// Starts as an empty array rather than null because isLogicalHostChecker reads its Length
	/// before any match exists.
	/// </summary>
	private static string[] m_remoteIds = new string[]{};
	/// <summary>
	/// disconnectAll assigns this same instance instead of allocating a new empty array.
	/// </summary>
	private static string[] m_emptyIds = new string[]{};
	private static bool m_isLogicalHost = false;
	/// <summary>
	/// Stays empty while there are no remote ids; set only by isLogicalHostChecker.
	/// </summary>
	private static string m_logicalHostId = string.Empty;
	
	/// <summary>
	/// Ids of players currently in voice chat, kept free of duplicates by
	/// OnVoiceChatPlayerConnected and emptied by stopVoiceChat.
	/// </summary>
	private static List<string> m_voiceChatIds = new List<string>();
	#endregion
	
	#region Delegate
	public delegate void EventTypeNullArgs();
	public static event EventTypeNullArgs onSetupDidCancel;
	public static event EventTypeNullArgs onAcceptedInvite;
	
	public delegate void EventType_String(string s);
	public static event EventType_String onSetupDidFail; 
	public static event EventType_String onPlayerDisconnected;
	
	public delegate void EventType_StringArray(string[] ss);
	public static event EventType_StringArray onPlayersToInvite;
	
	public delegate void EventType_String_String(string s1, string s2);
	/// <summary>
	/// Arguments are the message first, then the sender's id.
	/// </summary>
	public static event EventType_String_String onNetworkDidReceiveData;
	
	public delegate void EventType_String_StringArray(string s, string[] ss);
	/// <summary>
	/// Raised only after the static state is updated, so handlers can already read isLogicalHost
	/// and remoteIds.
	/// </summary>
	public static event EventType_String_StringArray onSetupDidFinish;
	#endregion
	
	#region Property
	public static bool isConnected {
		get { return m_isConnected; }
		private set { m_isConnected = value; }
	}
	public static ConnectionType connectionType {
		get { return m_connectionType; }
		private set { m_connectionType = value; }
	}
	
	public static string localId {
		get { return m_localId; }
		private set { m_localId = value; }
	}
	
	/// <summary>
	/// Holds only the other players' ids; every change replaces the whole array instead of editing
	/// it in place.
	/// </summary>
	public static string[] remoteIds {
		get { return m_remoteIds; }
		private set { m_remoteIds = value; }
	}
	
	public static bool isLogicalHost {
		get { return m_isLogicalHost; }
		private set { m_isLogicalHost = value; }
	}
	
	public static string logicalHostId {
		get { return m_logicalHostId; }
		private set { m_logicalHostId = value; }
	}
	#endregion
	
	#region Interface
	/// <summary>
	/// Bluetooth selects the peer-to-peer plugin and GameCenter the multiplayer plugin; voice chat
	/// exists only for GameCenter.
	/// </summary>
	public enum ConnectionType {
		Bluetooth,
		GameCenter
	}
	
	/// <summary>
	/// setup runs first so the peer-to-peer handlers are attached before the picker can report
	/// anything, and so any earlier session is closed.
	/// </summary>
	public static void showPeerPicker() {
		setup(ConnectionType.Bluetooth);
		GameCenterPeer2PeerPlugin.showPeerPicker();
	}
	
	/// <summary>
	/// Passes 0 for both player group and player attributes.
	/// </summary>
	public static void showMatchmaker(int minPlayers, int maxPlayers) {
		showMatchmaker(minPlayers, maxPlayers, 0, 0);
	}
	
	public static void showMatchmaker(int minPlayers, int maxPlayers, uint playerGroup, uint playerAttributes) {
		setup(ConnectionType.GameCenter);
		GameCenterMultiplayerPlugin.showMatchmaker(minPlayers, maxPlayers, playerGroup, playerAttributes);
	}
	
	private static void OnSetupDidFinish(string localId, string[] remoteIds) {
		Debug.Log("OnSetupDidFinish");
		isConnected = true;
		GameKitNetwork.localId = localId;
		GameKitNetwork.remoteIds = remoteIds;
		isLogicalHost = isLogicalHostChecker();
		if (onSetupDidFinish != null)
			onSetupDidFinish(localId, remoteIds);
	}
	
	private static void OnSetupDidCancel() {
		Debug.Log("OnSetupDidCancel");
		if (onSetupDidCancel != null)
			onSetupDidCancel();
	}
	
	private static void OnSetupDidFail(string errorDescription) {
		Debug.Log("OnSetupDidFail:" + errorDescription);
		if (onSetupDidFail != null)
			onSetupDidFail(errorDescription);
	}
	
	/// <summary>
	/// A failure with one player is reported as a general setup failure; the player id is only
	/// logged.
	/// </summary>
	private static void OnConnectionWithPlayerFailed(string playerId, string errorDescription) {
		Debug.Log("OnConnectionWithPlayerFailed:" + playerId + "#" + errorDescription);
		OnSetupDidFail(errorDescription);
	}
	
	/// <summary>
	/// Accepting an invite switches to the Game Center transport, closing any current session
	/// before subscribers hear of it.
	/// </summary>
	private static void OnAcceptedInvite() {
		setup(ConnectionType.GameCenter);
		if (onAcceptedInvite != null)
			onAcceptedInvite();
	}
	
	private static void OnPlayersToInvite(string[] playerIds) {
		setup(ConnectionType.GameCenter);
		if (onPlayersToInvite != null)
			onPlayersToInvite(playerIds);
	}
	
	/// <summary>
	/// When the local id itself is reported, remoteIds is left alone. Example: local "a", remotes
	/// ["b","c"], "b" drops: remotes become ["c"], and the host is recomputed from ["a","c"] as
	/// "a".
	/// </summary>
	private static void OnPlayerDisconnected(string playerId) {
		Debug.Log("OnPlayerDisconnected:" + playerId);
		if (!playerId.Equals(localId)) {
			List<string> list = new List<string>(remoteIds);
			list.Remove(playerId);
			remoteIds = list.ToArray();
			isLogicalHost = isLogicalHostChecker();
		}
		if (onPlayerDisconnected != null)
			onPlayerDisconnected(playerId);
	}
	
	private static void OnNetworkDidReceiveData(string message, string fromId) {
		if (onNetworkDidReceiveData != null)
			onNetworkDidReceiveData(message, fromId);
	}
	
	/// <summary>
	/// Closes both plugins whatever the current type is. With localId and remoteIds both emptied,
	/// isLogicalHostChecker compares "" with "" and returns true, so isLogicalHost reads true after
	/// a disconnect.
	/// </summary>
	public static void disconnectAll() {
		Debug.Log("disconnectAll");
		stopVoiceChat();
		GameCenterPeer2PeerPlugin.closeSession();
		GameCenterMultiplayerPlugin.disconnectFromMatch();
		isConnected = false;
		localId = string.Empty;
		remoteIds = m_emptyIds;
		isLogicalHost = isLogicalHostChecker();
	}
	#endregion
	
	#region Network Data
	/// <summary>
	/// Chosen by setup for the active transport; null until setup runs.
	/// </summary>
	delegate string SendMessageToDelegate(string[] Ids, string message, bool reliably);
	private static SendMessageToDelegate m_sendMessageTo = null;
	
	/// <summary>
	/// Passes null as the recipient list; what that means is left to the active plugin's
	/// sendMessage.
	/// </summary>
	public static string sendMessage(string message, bool reliably) {
		return sendMessage(null, message, reliably);
	}
	
	/// <summary>
	/// With no transport set up, nothing is sent and this fixed text comes back in place of the
	/// plugin's reply.
	/// </summary>
	public static string sendMessage(string[] Ids, string message, bool reliably) {
		if (m_sendMessageTo != null)
			return m_sendMessageTo(Ids, message, reliably);
		else
			return "* Network is NOT ready yet *";
	}
	#endregion
		
	#region Voice Chat
	/// <summary>
	/// Always false on Bluetooth; on GameCenter the plugin decides.
	/// </summary>
	public static bool isVoiceChatAvailable() {
		switch (connectionType) {
		case ConnectionType.GameCenter:
			return GameCenterMultiplayerPlugin.isVoiceChatAvailable();
		default:
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Checks only the local list kept by the voice chat events, not the plugin.
	/// </summary>
	public static bool isVoiceChatConnectedWith(string remoteId) {
		return m_voiceChatIds.Contains(remoteId);
	}
	
	/// <summary>
	/// Returns false on Bluetooth without calling any plugin.
	/// </summary>
	public static bool startVoiceChat() {
		switch (connectionType) {
		case ConnectionType.GameCenter:
			return GameCenterMultiplayerPlugin.startVoiceChat();
		default:
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Clears the tracked ids first, even on Bluetooth, where no plugin call follows.
	/// </summary>
	public static void stopVoiceChat() {
		m_voiceChatIds.Clear();
		switch (connectionType) {
		case ConnectionType.GameCenter:
			GameCenterMultiplayerPlugin.stopVoiceChat();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Does nothing on Bluetooth.
	/// </summary>
	public static void enableMicrophone(bool shouldEnable) {
		switch (connectionType) {
		case ConnectionType.GameCenter:
			GameCenterMultiplayerPlugin.enableMicrophone(shouldEnable);
			break;
		default:
			break;
		}
	}
	
	public static void setVolume(float volume) {
		switch (connectionType) {
		case ConnectionType.GameCenter:
			GameCenterMultiplayerPlugin.setVolume(volume);
			break;
		default:
			break;
		}
	}
	#endregion
		
	#region Plugin
	/// <summary>
	/// When Game Center is unavailable, it returns without subscribing the invite handlers, so
	/// invites never reach OnAcceptedInvite. These two subscriptions happen once here and
	/// unregisterNetworkEvents never removes them, so they persist across every setup.
	/// </summary>
	private static bool initialPlugin() {
		Debug.Log("GameKitNetwork:initialPlugin");
		if (!GameCenterPlugin.isGameCenterAvailable())
			return true;
		GameCenterMultiplayerPlugin.onAcceptedInvite += OnAcceptedInvite;
		GameCenterMultiplayerPlugin.onPlayersToInvite += OnPlayersToInvite;
		if (m_bInited)
			m_bInited = true;
		return true;
	}
	
	/// <summary>
	/// Removing a handler that was never added is a no-op for C# events, so this is valid even when
	/// nothing is subscribed. The invite handlers are deliberately absent from this list.
	/// </summary>
	private static void unregisterNetworkEvents() {
		GameCenterPeer2PeerPlugin.onPeerPickerDidCancel -= OnSetupDidCancel;		
		GameCenterPeer2PeerPlugin.onPeerPickerDidConnectPeer -= OnPeerPickerDidConnectPeer;
		GameCenterPeer2PeerPlugin.onSessionPeerDidChangeState -= OnSessionPeerDidChangeState;
		GameCenterPeer2PeerPlugin.onSessionConnectionWithPeerFailed -= OnConnectionWithPlayerFailed;
		GameCenterPeer2PeerPlugin.onSessionDidFailWithError -= OnSetupDidFail;
		GameCenterPeer2PeerPlugin.onSessionDidReceiveData -= OnNetworkDidReceiveData;
		
		GameCenterMultiplayerPlugin.onMatchmakerWasCancelled -= OnSetupDidCancel;
		GameCenterMultiplayerPlugin.onMatchmakerFoundMatch -= OnMatchmakerFoundMatch;
		GameCenterMultiplayerPlugin.onMatchmakerDidFail -= OnSetupDidFail;
		GameCenterMultiplayerPlugin.onMatchPlayerDidChangeState -= OnMatchPlayerDidChangeState;
		GameCenterMultiplayerPlugin.onMatchConnectionWithPlayerFailed -= OnConnectionWithPlayerFailed;
		GameCenterMultiplayerPlugin.onMatchDidFailWithError -= OnSetupDidFail;
		GameCenterMultiplayerPlugin.onMatchDidReceiveData -= OnNetworkDidReceiveData;
		
		GameCenterMultiplayerPlugin.onVoiceChatPlayerConnected -= OnVoiceChatPlayerConnected;
		GameCenterMultiplayerPlugin.onVoiceChatPlayerDisconnected -= OnVoiceChatPlayerDisconnected;
	}
	
	/// <summary>
	/// Handlers are removed before disconnectAll, so disconnect notifications from the old session
	/// no longer reach them. connectionType changes only at the end, so disconnectAll still stops
	/// voice chat on the previous transport.
	/// </summary>
	private static void setup(ConnectionType type) {
		unregisterNetworkEvents();
		disconnectAll();
		switch (type) {
		case ConnectionType.Bluetooth:
			{
				GameCenterPeer2PeerPlugin.onPeerPickerDidCancel += OnSetupDidCancel;
				GameCenterPeer2PeerPlugin.onPeerPickerDidConnectPeer += OnPeerPickerDidConnectPeer;
				GameCenterPeer2PeerPlugin.onSessionPeerDidChangeState += OnSessionPeerDidChangeState;
				GameCenterPeer2PeerPlugin.onSessionConnectionWithPeerFailed += OnConnectionWithPlayerFailed;
				GameCenterPeer2PeerPlugin.onSessionDidFailWithError += OnSetupDidFail;
				GameCenterPeer2PeerPlugin.onSessionDidReceiveData += OnNetworkDidReceiveData;
				m_sendMessageTo = GameCenterPeer2PeerPlugin.sendMessage;
				break;
			}
		case ConnectionType.GameCenter:
			{
				GameCenterMultiplayerPlugin.onMatchmakerWasCancelled += OnSetupDidCancel;
				GameCenterMultiplayerPlugin.onMatchmakerFoundMatch += OnMatchmakerFoundMatch;
				GameCenterMultiplayerPlugin.onMatchmakerDidFail += OnSetupDidFail;
				GameCenterMultiplayerPlugin.onMatchPlayerDidChangeState += OnMatchPlayerDidChangeState;
				GameCenterMultiplayerPlugin.onMatchConnectionWithPlayerFailed += OnConnectionWithPlayerFailed;
				GameCenterMultiplayerPlugin.onMatchDidFailWithError += OnSetupDidFail;
				GameCenterMultiplayerPlugin.onMatchDidReceiveData += OnNetworkDidReceiveData;
				
				GameCenterMultiplayerPlugin.onVoiceChatPlayerConnected += OnVoiceChatPlayerConnected;
				GameCenterMultiplayerPlugin.onVoiceChatPlayerDisconnected += OnVoiceChatPlayerDisconnected;
				
				m_sendMessageTo = GameCenterMultiplayerPlugin.sendMessage;
				break;
			}
		default:
			{
				// Any value other than the two enum members leaves sending disabled.
				m_sendMessageTo = null;
				break;
			}
		}
		connectionType = type;
	}
	
	/// <summary>
	/// Sorts all ids, local one included, with the default string comparer and takes the first.
	/// Example: local "b", remotes ["c","a"]: sorted ["a","b","c"], host "a", so the result is
	/// false. With no remote ids, logicalHostId stays empty.
	/// </summary>
	private static bool isLogicalHostChecker() {
		logicalHostId = string.Empty;
		if (m_remoteIds.Length > 0) {
			List<string> list = new List<string>(m_remoteIds);
			list.Add(localId);
			list.Sort();
			logicalHostId = list[0];
		}
		return localId.Equals(logicalHostId);
	}
	#endregion
		
	#region Events
	/// <summary>
	/// The picker connects exactly one peer, so remoteIds becomes a one-element array.
	/// </summary>
	private static void OnPeerPickerDidConnectPeer(string peerId, string localPeerId) {
		OnSetupDidFinish(localPeerId, new string[]{peerId});
	}
	
	/// <summary>
	/// Only Disconnected is handled; losing the single peer ends the whole session.
	/// </summary>
	private static void OnSessionPeerDidChangeState(string peerId, int state) {
		switch ((GameCenterPeer2PeerPlugin.PeerConnectionState)state) {
		case GameCenterPeer2PeerPlugin.PeerConnectionState.Disconnected: {
			OnPlayerDisconnected(peerId);
			disconnectAll();
			break;
    	}
		}
	}
	
	/// <summary>
	/// Setup finishes only when the plugin reports at least one player and no more expected.
	/// Example: two ids with one still expected waits. Each Connected change calls this again, so
	/// it completes when the last expected player arrives.
	/// </summary>
	private static void OnMatchmakerFoundMatch(string[] playerIds, int expectedPlayerCount) {
		if (playerIds.Length > 0 && expectedPlayerCount == 0) {
			OnSetupDidFinish(GameCenterPlugin.playerIdentifier(), playerIds);
		}
	}
	
	private static void OnMatchPlayerDidChangeState(string playerId, int state, string[] playerIds, int expectedPlayerCount) {
		switch ((GameCenterMultiplayerPlugin.PlayerState)state) {
		case GameCenterMultiplayerPlugin.PlayerState.Connected: {
			OnMatchmakerFoundMatch(playerIds, expectedPlayerCount);
			break;
    	}
		// playerIds is the plugin's remaining player list; when it is empty, the whole match is
		// torn down.
		case GameCenterMultiplayerPlugin.PlayerState.Disconnected: {
			OnPlayerDisconnected(playerId);
			if (playerIds.Length < 1)
				disconnectAll();
			break;
    	}
		}
	}
	
	/// <summary>
	/// The check keeps a repeated connect event from adding the same id twice.
	/// </summary>
	private static void OnVoiceChatPlayerConnected(string playerId, string channelName) {
		if (!isVoiceChatConnectedWith(playerId))
			m_voiceChatIds.Add(playerId);
	}

	/// <summary>
	/// Remove does nothing if the id was never added.
	/// </summary>
	private static void OnVoiceChatPlayerDisconnected(string playerId, string channelName) {
		m_voiceChatIds.Remove(playerId);
	}
	#endregion
}
