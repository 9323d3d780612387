/*
 * Wraps a Java offer-wall and points wrapper the same way as the DianJin plugin, with fewer
 * callbacks. Init creates one hidden MetapsPlugin# object kept across scenes and calls Java init
 * with a package name; the Java side answers through string calls on the private handlers, which
 * raise the three static events, and Release clears them.
 */
using UnityEngine;

public class MetapsPlugin : MonoBehaviour 
{
	private static MetapsPlugin sMetaps;
	
	private static string nativeJavaClassName = "com.UnityMetapsPlugin.MetapsWrapper";

	public static event MyDelegateType.EventTypeNullArgs onOfferWallStart;
	public static event MyDelegateType.EventType_Int onGetBalanceSuccess;
	public static event MyDelegateType.EventTypeNullArgs onConsumeSuccess;
	
	private void Init_Obj()
	{
		DontDestroyOnLoad(this);
		enabled = false;
	}
	

	//******************************************************************
	public static void Init(string packageName)
	{
		// A second call does nothing while the object exists, so Java init runs once.
		if (sMetaps) return;
		sMetaps = new GameObject("MetapsPlugin#").AddComponent<MetapsPlugin>();
		sMetaps.Init_Obj();
		_init(packageName);

		Debug.Log("* Metaps init");
	}

	public static void ShowOfferWall()
	{
		_showOfferWall();
	}
	
	public static void GetBalance()
	{
		_getBalance();
	}
	
	public static void Consume(int amount)
	{
		_consume(amount);
	}
	
	public static void Release()
	{
		onOfferWallStart = null;
		onGetBalanceSuccess = null;
		onConsumeSuccess = null;
	}


	//******************************************************************
	void MetapsOfferWallStart(string message)
	{
		if (onOfferWallStart != null) onOfferWallStart();
		Debug.Log("* Metaps offerwall start");
	}
	
	void MetapsGetBalanceSuccess(string message)
	{
		if (onGetBalanceSuccess != null)
		{
			// Balance text is parsed as a float and truncated: "40.9" gives 40; unparsable text
			// raises nothing. ManagerAd then divides this by ConsumeBasePoint.
			float amount = 0;
			if (float.TryParse(message, out amount))
			{
				onGetBalanceSuccess((int)amount);
			}
		}
		Debug.Log("* Metaps get balance success - amount = " + message);
	}
	
	void MetapsConsumeSuccess(string message)
	{
		Debug.Log("* Metaps consume success");
		if (onConsumeSuccess != null)
		{
			onConsumeSuccess();
		}
	}


	//******************************************************************
	private static void _init(string packageName)
	{
		// Attach the thread, then one static call on a disposable AndroidJavaClass.
		AndroidJNI.AttachCurrentThread();
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("init", packageName);
		}
	}
	
	private static void _showOfferWall()
	{
		// Unlike the other helpers, the offer wall needs the current Unity activity, read from
		// UnityPlayer.currentActivity and passed as the argument.
		AndroidJavaClass activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj_Activity = activity.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJNI.AttachCurrentThread();
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("showOfferWall", obj_Activity);
		}
	}

	private static void _getBalance()
	{
		AndroidJNI.AttachCurrentThread();
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("getBalance");
		}
	}
	
	private static void _consume(int amount)
	{
		AndroidJNI.AttachCurrentThread();
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("consume", amount);
		}
	}
}
