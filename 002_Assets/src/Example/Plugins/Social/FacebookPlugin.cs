using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookPlugin
{
    /// <summary>
    /// The Android side looks up the listener with this literal prefix and sends the "onFinish"
    /// message, so renaming either constant breaks delivery of the reply.
    /// </summary>
    private const string callbackGameObjectName = "FacebookCallbackListener#";
    private const string callbackGameObjectMethod = "onFinish";

    public delegate void EventType_String(string s);
    static EventType_String onPostFinished = null;

    static float sProgress = 0f;
    
    static bool sEnabled = false;
    
    static IFacebookNative sFB = new FacebookPluginNative();
    
    /// <summary>
    /// Inital Facebook with APP ID
    /// </summary>
    public static void initWithAppId(string appId)
    {
        List<string> permissions = new List<string>();
        permissions.Add("publish_stream");
        
        sFB.doInitialFB(appId, string.Join(",", permissions.ToArray()));
    }
    
    /// <summary>
    /// Start this plugin only if it is enabled.
    /// </summary>
	public static bool isEnabled
	{
        	get
        	{
            	return sEnabled;
        	}
        	set
        	{
            	// Logout runs only on a true-to-false change, so disabling twice or while already
            	// disabled calls native code at most once.
            	if (sEnabled && !value)
            	{
                	logout();
            	}
            
            sEnabled = value;
        	}
	}
    
    /// <summary>
    /// Post stream uploading progress in percentage.
    /// This property value will got changed after postToWall() is invoked.
    /// </summary>
	public static float progress
	{
        	get
        	{
            	return sProgress;
        	}
	}
    
    /// <summary>
    /// Post a text with image and/or link to player's wall.
    /// </summary>
    public static bool postToWall(IFBPostStream postStream)
    {
        return postToWall(postStream, null);
    }
    
    /// <summary>
    /// Post a text with image and/or link to player's wall.
    /// </summary>
	public static bool postToWall(IFBPostStream postStream, EventType_String onFinishCallback)
	{
        // A non-null onPostFinished marks a post in flight, so a second call returns false until
        // OnPostFinished clears it.
        if (FacebookPlugin.isEnabled && FacebookPlugin.onPostFinished == null) //Use static member variable to make sure only one request is on flight at one time.
        { 
            // A no-op default keeps the slot non-null even without a caller callback, so the
            // one-request guard still holds.
            FacebookPlugin.onPostFinished = onFinishCallback == null ? defaultOnFinish : onFinishCallback;
            
            //Create a GameObject to listen to event - will destroy itself once event arrived. 
            int eventTicks = (int)System.DateTime.Now.Ticks;
            // The truncated tick count can be negative. The same number is passed to doPostToWall,
            // so the native reply can find this object by name.
            GameObject gameObject = new GameObject(FacebookPlugin.callbackGameObjectName + eventTicks);
            FacebookCallbackListener listener = gameObject.AddComponent<FacebookCallbackListener>();
            listener.onPostFinishEventCallback = OnPostFinished;
            listener.onUpdateProgressEventCallback = OnUpdateProgress; 

            //reset progress
            FacebookPlugin.sProgress = 0f;
            
            // Progress is reset before the native call so any early progress update lands after
            // the reset.
            FacebookPlugin.sFB.doPostToWall(postStream, eventTicks);
            
            return true;
        }
        else
        {
            return false;
        }
	}

    static void OnUpdateProgress(float progress)
    {
        FacebookPlugin.sProgress = progress;
    }
    
    static void OnPostFinished(string errorDescription)
    {
        Debug.Log("FacebookPlugin: OnPostFinished # " + errorDescription);
        
        // A null or empty description means success. On failure progress stays at the last
        // reported value.
        if (string.IsNullOrEmpty(errorDescription))
            FacebookPlugin.sProgress = 1f; //100%

        //send event
        if (FacebookPlugin.onPostFinished != null)
        {
            FacebookPlugin.onPostFinished(errorDescription);
            // Cleared only after the callback returns, which reopens postToWall for the next
            // request.
            FacebookPlugin.onPostFinished = null;
        }
    }

    static void defaultOnFinish(string s)
    {
    }
    
    /// <summary>
    /// Logout Facebook.
    /// (This method is invoked automatically after isEnabled is set to false.)
    /// </summary>
    static void logout()
    {
        FacebookPlugin.sFB.doLogout();
    }
    
}


/// <summary>
/// Facebook Native for Android
/// </summary>

    internal class FacebookPluginNative : IFacebookNative
    {
        const string unityPlayerJavaClassName = "com.unity3d.player.UnityPlayer";
        const string currentActivityJavaObjectName = "currentActivity";
        
        const string facebookPluginJavaClassName = "com.UnityFacebookPlugin.FacebookWrapper";
        
        
        public void doInitialFB(string appId, string permissions)
        {
            UnityEngine.AndroidJNI.AttachCurrentThread(); //must be attached, otherwise, fatal exception error!
            using (AndroidJavaClass fb = new AndroidJavaClass(facebookPluginJavaClassName))
            {
                fb.CallStatic("prepareFacebookWithAppId", appId);
            }
        }
        
        public void doPostToWall(IFBPostStream postStream, int postId)
        {
            UnityEngine.AndroidJNI.AttachCurrentThread(); //must be attached, otherwise, fatal exception error!
            using (AndroidJavaClass fb = new AndroidJavaClass(facebookPluginJavaClassName))
            {
                // Only FBPostStream is serialized for Android. Other stream types are answered at
                // once with an error through the listener.
                if (postStream is FBPostStream)
                {
                    fb.CallStatic("postToWall", postStream.ToString(), postId);
                }
                else
                {
                    Debug.LogError("* postVideoToWall is NOT available in Android! (Plugin needs to be updated!) *");
                    GameObject listener = GameObject.Find("FacebookCallbackListener#" + postId);
                    if (listener != null)
                        listener.SendMessage("onFinish", "Post stream type is not supported on Android");
                }
            }
        }
        
        public void doLogout()
        {
            UnityEngine.AndroidJNI.AttachCurrentThread(); //must be attached, otherwise, fatal exception error!
            using (AndroidJavaClass fb = new AndroidJavaClass(facebookPluginJavaClassName))
            {
                fb.CallStatic("logoutFacebook");
            }
        }
        
    }
