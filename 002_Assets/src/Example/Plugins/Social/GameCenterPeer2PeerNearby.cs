using UnityEngine;

public class GameCenterPeer2PeerPlugin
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
    /// EventType_CallbackGroup5 - Event for Handling Callback with 1 String & 1 Integer Argument
    /// </summary>
    public delegate void EventType_String_Int(string s, int i);
    /// <summary>
    /// EventType_CallbackGroup6 - Event for Handling Callback with 2 String Arguments
    /// </summary>
    public delegate void EventType_String_String(string s1, string s2);
    #endregion
    
    #region Events
    /// <summary>
    /// Triggered while player cancel peer to peer connection
    /// </summary>
    public static event GameCenterPeer2PeerPlugin.EventTypeNullArgs onPeerPickerDidCancel;

    /// <summary>
    /// Triggered once user done peer-to-peer connection setting.
    /// </summary>
    public static event GameCenterPeer2PeerPlugin.EventType_String_String onPeerPickerDidConnectPeer;

    /// <summary>
    /// Triggered when one of peer-to-peer connection state changes.
    /// </summary>
    public static event GameCenterPeer2PeerPlugin.EventType_String_Int onSessionPeerDidChangeState;

    /// <summary>
    /// Triggered when connection with certain device has failed.
    /// </summary>
    public static event GameCenterPeer2PeerPlugin.EventType_String_String onSessionConnectionWithPeerFailed;
    
    /// <summary>
    /// Triggered when the peer-to-peer session has failed.
    /// </summary>
    public static event GameCenterPeer2PeerPlugin.EventType_String onSessionDidFailWithError;
    
    /// <summary>
    /// Triggered when received a message from another peer.
    /// </summary>
    public static event GameCenterPeer2PeerPlugin.EventType_String_String onSessionDidReceiveData;
    #endregion
    
    #region showPeerPicker()
    //Only run on iOS
    private static void _showPeerPickerP2P()
    {}
    /// <summary>
    /// showPeerPicker() -  Open the Bluetooth peer to peer connection setting UI.
    /// </summary>
    public static void showPeerPicker()
    {
        if (Application.isEditor)
        {
            GameCenterPeer2PeerPlugin.OnPeerPickerDidCancel();
        }
        else
        {
            GameCenterPeer2PeerPlugin._showPeerPickerP2P();
        }
    }
    #endregion

    private static void OnPeerPickerDidCancel()
    {
        Debug.Log("OnPeerPickerDidCancel");
        if (GameCenterPeer2PeerPlugin.onPeerPickerDidCancel != null)
        {
            GameCenterPeer2PeerPlugin.onPeerPickerDidCancel();
        }
    }
    
    private static void OnPeerPickerDidConnectPeer(string peerId, string localPeerId)
    {
        Debug.Log("OnPeerPickerDidConnectPeer:" + peerId + ", localPeer:" + localPeerId);
        if (GameCenterPeer2PeerPlugin.onPeerPickerDidConnectPeer != null)
        {
            GameCenterPeer2PeerPlugin.onPeerPickerDidConnectPeer(peerId, localPeerId);
        }
    }

    #region closeSession()
    //Only run on iOS
    private static void _closeSessionP2P()
    {}
    /// <summary>
    /// closeSession() - Close current p2p session.
    /// </summary>
    public static void closeSession()
    {
        Debug.Log("closeSession");
        if (!Application.isEditor)
        {
            GameCenterPeer2PeerPlugin._closeSessionP2P();
        }
    }
    #endregion
    
    private static void OnSessionPeerDidChangeState(string peerId, int state)
    {
        Debug.Log("OnSessionPeerDidChangeState:" + peerId + "#" + state);
        if (GameCenterPeer2PeerPlugin.onSessionPeerDidChangeState != null)
        {
            GameCenterPeer2PeerPlugin.onSessionPeerDidChangeState(peerId, state);
        }
    }
    
    private static void OnSessionConnectionWithPeerFailed(string peerId, string errorDescription)
    {
        Debug.Log("OnSessionConnectionWithPeerFailed:" + peerId + "#" + errorDescription);
        if (GameCenterPeer2PeerPlugin.onSessionConnectionWithPeerFailed != null)
        {
            GameCenterPeer2PeerPlugin.onSessionConnectionWithPeerFailed(peerId, errorDescription);
        }
    }
    
    private static void OnSessionDidFailWithError(string errorDescription)
    {
        Debug.Log("OnSessionDidFailWithError:" + errorDescription);
        if (GameCenterPeer2PeerPlugin.onSessionDidFailWithError != null)
        {
            GameCenterPeer2PeerPlugin.onSessionDidFailWithError(errorDescription);
        }
    }
    
    private static void OnSessionDidReceiveData(string message, string fromPeerId)
    {
        if (GameCenterPeer2PeerPlugin.onSessionDidReceiveData != null)
        {
            GameCenterPeer2PeerPlugin.onSessionDidReceiveData(message, fromPeerId);
        }
    }
    
    #region sendMessage()
    //Only execute on iPhone
    private static string _sendMessageToPeersP2P(string peerIdsSequence, string message, bool reliably)
	{
        //Just define this method to avoid compile error as invoked on non-iOS platform for plugin.
        //If plugin can not work on some platform, you can use Application.isEditor as condition to ignore invoking method that plugin does not provided. 
        return "* sendMessage() is unavailable!";
	}

    /// <summary>
    /// sendMessage() - Send data to all connected peers.
    /// </summary>
    /// <returns>The message.</returns>
    /// <param name="message">Message.</param>
    /// <param name="reliably">If set to <c>true</c> reliably.</param>
    public static string sendMessage(string message, bool reliably )
    {
        return sendMessage(null, message, reliably);
    }
    /// <summary>
    /// sendMessage() - Send data to the specified peers.
    /// </summary>
    /// <returns>The message.</returns>
    /// <param name="peerIds">Peer identifiers.</param>
    /// <param name="message">Message.</param>
    /// <param name="reliably">If set to <c>true</c> reliably.</param>
    public static string sendMessage(string[] peerIds, string message, bool reliably )
    {
        if (Application.isEditor)
        {
            return "* sendMessage() is unavailable in Unity Editor!";
        }
        
        string peerIdsSequence = null;
        if (peerIds != null)
        {
            peerIdsSequence = string.Join(m_separator0, peerIds);
        }

        return _sendMessageToPeersP2P(peerIdsSequence, message, reliably);
	}
    #endregion
    
    private static string m_separator0 = new string(new char[] { (char)0xFFFF });
    private static string[] parsePeerIdsSequence(string peerIdsSequence)
    {
        return peerIdsSequence.Length > 0 ? peerIdsSequence.Split(GameCenterPeer2PeerPlugin.m_separator0.ToCharArray()) : new string[0];
    }

    #region Peer-to-Peer Connection States Definition
    /// <summary>
    /// Connection State of Peer-to-Peer
    /// </summary>
    public enum PeerConnectionState
    {
        Available = 0,      //Ready for initial connection.
        Unavailable = 1,    //Busy connecting with other peer.
        Connected = 2,      //Connected
        Disconnected = 3,   //Connection is gone.
        Connecting = 4,     //Connecting
    }
    #endregion
}
