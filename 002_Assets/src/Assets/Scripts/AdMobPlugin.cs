/*
 * Bridges a Java banner-ad wrapper into Unity. Init picks the Java class name from ad_type and
 * calls its static create; SetVisible and SetGravity later call the same class by whatever name
 * Init stored, so ad_type must be set before Init. Replies from Java arrive as single-string calls
 * on the private handler methods of the hidden AdMobPlugin# object, which raise the matching
 * static events. Release drops every subscriber.
 */
using UnityEngine;

/// <summary>
/// Integer codes handed unchanged to the Java create call as bannerSize.
/// </summary>
public class AdMobBannerSize
{
	public static int k320x50 = 0;
	public static int k300x250 = 1;
	public static int k468x60 = 2;
	public static int k728x90 = 3;
}

public class AdMobPlugin : MonoBehaviour
{
    /// <summary>
    /// Read only by Init; changing it afterwards does not move later visibility or gravity calls to
    /// another Java class until Init runs again.
    /// </summary>
    public static ADTYPE ad_type = ADTYPE.google;
    /// <summary>
    /// Built as soon as the class is first used, so the handler object exists before Init makes its
    /// first Java call.
    /// </summary>
    private static readonly AdMobPlugin sAdMod = new GameObject("AdMobPlugin#").AddComponent<AdMobPlugin>();
    /// <summary>
    /// Defaults to the google wrapper, so calls made before Init already reach that class.
    /// </summary>
    private static string nativeJavaClassName = "com.UnityAdMobPlugin.AdMobWrapper";
	public static event MyDelegateType.EventTypeNullArgs onAdViewDidReceiveAd;
    public delegate void EventType_String(string s);
    public static event EventType_String onAdViewDidFailToReceiveAdWithError;
    public static event MyDelegateType.EventTypeNullArgs onAdViewWillPresentScreen;
    /// <summary>
    /// Nested delegate type used by the last three events, while onAdViewDidReceiveAd and
    /// onAdViewWillPresentScreen use MyDelegateType.EventTypeNullArgs, so subscribers must match
    /// each event's own type.
    /// </summary>
    public delegate void EventTypeNullArgs();
	public static event EventTypeNullArgs onAdViewWillDismissScreen;
	public static event EventTypeNullArgs onAdViewDidDismissScreen;
	public static event EventTypeNullArgs onAdViewWillLeaveApplication;

	
	//******************************************************************
	public static void Init(string adUnitID, int bannerSize)
	{
        Debug.Log("Inital!!");
		_initialBannerAdsAM(adUnitID, bannerSize);
	}

 	public static void SetVisible(bool visible)
	{		
		_setBannerAdsVisibleAM(visible);
	}
	
	public static void SetGravity(int gravity)
	{
		_setBannerAdsGravityAM(gravity);
	}
	
	public static void Release()
	{
		onAdViewDidReceiveAd = null;
		onAdViewDidFailToReceiveAdWithError = null;
		onAdViewWillPresentScreen = null;
		onAdViewWillDismissScreen = null;
		onAdViewDidDismissScreen = null;
		onAdViewWillLeaveApplication = null;
	}

	
	//******************************************************************
	void adViewDidReceiveAd(string message)
	{
		Debug.Log("+++ AdModPlugin: adViewDidReceiveAd +++");
		// An event with no subscribers is null, so each handler checks before invoking.
		if (onAdViewDidReceiveAd != null)
		{
			onAdViewDidReceiveAd();
		}
	}
	/// <summary>
	/// Only the failure handler passes the Java message on; the others ignore it and raise
	/// argument-free events.
	/// </summary>
	void adViewDidFailToReceiveAdWithError(string message)
	{
		Debug.Log("+++ AdModPlugin: adViewDidFailToReceiveAdWithError: " + message + " +++");
		if (onAdViewDidFailToReceiveAdWithError != null)
		{
			onAdViewDidFailToReceiveAdWithError(message);
		}
	}
	void adViewWillPresentScreen(string message)
	{
		Debug.Log("+++ AdModPlugin: adViewWillPresentScreen +++");
		if (onAdViewWillPresentScreen != null)
		{
			onAdViewWillPresentScreen();
		}
	}
	void adViewWillDismissScreen(string message)
	{
		Debug.Log("+++ AdModPlugin: adViewWillDismissScreen +++");
		if (onAdViewWillDismissScreen != null)
		{
			onAdViewWillDismissScreen();
		}
	}
	void adViewDidDismissScreen(string message)
	{
		Debug.Log("+++ AdModPlugin: adViewDidDismissScreen +++");
		if (onAdViewDidDismissScreen != null)
		{
			onAdViewDidDismissScreen();
		}
	}
	void adViewWillLeaveApplication(string message)
	{
		Debug.Log("+++ AdModPlugin: adViewWillLeaveApplication +++");
		if (onAdViewWillLeaveApplication != null)
		{
			onAdViewWillLeaveApplication();
		}
	}


	//******************************************************************
	private void Start()
	{
		// Keeps the handler object alive across scene loads so later Java replies still find it,
		// and disables the component, which has no per-frame work.
		DontDestroyOnLoad(this);
		sAdMod.enabled = false;
	}


	//******************************************************************
	private static void _initialBannerAdsAM(string adUnitID, int bannerSize)
	{
        switch (ad_type)
        { 
          case ADTYPE.google:
                nativeJavaClassName = "com.UnityAdMobPlugin.AdMobWrapper";
                break;
          case ADTYPE.adwo:
                nativeJavaClassName = "com.UnityAdWoPlugin.AdWoWrapper";
                break;
        }
		// Attaches the calling thread to the Java VM before JNI use; each helper then opens a
		// fresh AndroidJavaClass and disposes it after its one static call.
		AndroidJNI.AttachCurrentThread();		
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("create", adUnitID, bannerSize);
		}
	}
	
	private static void _setBannerAdsVisibleAM(bool visible)
	{
		AndroidJNI.AttachCurrentThread();			
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("setVisibility", visible);
		}
	}
	
	private static void _setBannerAdsGravityAM(int gravity)
	{
		AndroidJNI.AttachCurrentThread();			
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("setGravity", gravity);
		}
	}
}
