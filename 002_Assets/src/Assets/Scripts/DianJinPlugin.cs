/*
 * Wraps a Java offer-wall and points wrapper. The static Init creates one hidden DianJinPlugin#
 * object, kept across scenes, and calls Java init; the other static calls go straight to Java
 * static methods. Java reports back through string calls on the private handlers, of which only
 * offer-wall start and destroy, balance success and consume success raise events; the rest only
 * log. Release clears every event.
 */
using UnityEngine;

public class DianJinPlugin : MonoBehaviour 
{
	private static DianJinPlugin sDianJin;

	private static string nativeJavaClassName = "com.UnityDianJinPlugin.DianJinWrapper";
	
	public static event MyDelegateType.EventTypeNullArgs onOfferWallStart;
	public static event MyDelegateType.EventTypeNullArgs onOfferWallDestroy;
	public static event MyDelegateType.EventType_Int onGetBalanceSuccess;
	public static event MyDelegateType.EventTypeNullArgs onConsumeSuccess;
	public static event MyDelegateType.EventTypeNullArgs onConsumeFail;

	/// <summary>
	/// Instance overload run once on the new object by the static Init; enabled = false turns off
	/// the component, which holds no per-frame work.
	/// </summary>
	private void Init()
	{
		DontDestroyOnLoad(this);
		enabled = false;
	}


	//******************************************************************
	public static void Init(int app_id, string app_key)
	{
		// A Unity object tests false when missing or destroyed, so a second call does nothing,
		// including the Java init, while the object exists.
		if (sDianJin) return;
		sDianJin = new GameObject("DianJinPlugin#").AddComponent<DianJinPlugin>();
		sDianJin.Init();
		_init(app_id, app_key);

		Debug.Log("* DianJin init");
	}
	
	/// <summary>
	/// These forwarders do not check that Init ran; they call the Java class directly.
	/// </summary>
	public static void SetVisible(bool visible)
	{		
		_setVisible(visible);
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
	
	public static void Close()
	{
		_close();
	}

	public static void SetGravity(int gravity)
	{
		_setGravity(gravity);
	}

	public static void Release()
	{
		onOfferWallStart = null;
		onOfferWallDestroy = null;
		onGetBalanceSuccess = null;
		onConsumeSuccess = null;
		onConsumeFail = null;
	}


	//******************************************************************
	void DianJinActiveSuccess(string message)
	{
		Debug.Log("* active success");
	}
	void DianJinActiveFail(string message)
	{
		Debug.Log("* active fail");
	}
	void DianJinActiveError(string message)
	{
		Debug.Log("* active error");
	}
	void DianJinOfferWallStart(string message)
	{
		// Subscribers run before the log line here, whereas consume success logs first.
		if (onOfferWallStart != null) onOfferWallStart();
		Debug.Log("* offerwall start");
	}
	void DianJinOfferWallDestroy(string message)
	{
		if (onOfferWallDestroy != null) onOfferWallDestroy();
		Debug.Log("* offerwall destroy");
	}
	void DianJinGetBalanceSuccess(string message)
	{
		// Parsing is skipped entirely when nobody subscribed.
		if (onGetBalanceSuccess != null)
		{
			// The Java balance is parsed as a float and truncated toward zero: "12.7" gives 12,
			// "-0.5" gives 0; text that does not parse raises nothing but is still logged.
			float amount = 0;
			if (float.TryParse(message, out amount))
			{
				onGetBalanceSuccess((int)amount);
			}
		}
		Debug.Log("* get balance success - amount = " + message);
	}
	void DianJinGetBalanceFail(string message)
	{
		Debug.Log("* get balance fail");
	}
	void DianJinConsumeSuccess(string message)
	{
		Debug.Log("* consume success");
		if (onConsumeSuccess != null)
		{
			onConsumeSuccess();
		}
	}
	/// <summary>
	/// Consume failures of every kind, like activation and balance failures, are only logged and
	/// raise no event.
	/// </summary>
	void DianJinConsumeFail(string message)
	{
		Debug.Log("* consume fail");
	}
	void DianJinConsumeNoEnough(string message)
	{
		Debug.Log("* consume no enough");
	}
	void DianJinConsumeNoAccount(string message)
	{
		Debug.Log("* consume no account");
	}
	void DianJinConsumeOrderRepeat(string message)
	{
		Debug.Log("* consume order repeat");
	}
	void DianJinConsumeToLarge(string message)
	{
		Debug.Log("* consume to large");
	}
	void DianJinConsumeNoExist(string message)
	{
		Debug.Log("* consume no exist");
	}


	//******************************************************************
	private static void _init(int app_id, string app_key)
	{
		// Each helper attaches the thread to the Java VM, then uses a disposable AndroidJavaClass
		// for a single static call.
		AndroidJNI.AttachCurrentThread();
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("init", app_id, app_key);
		}
	}
	private static void _setVisible(bool visible)
	{
		AndroidJNI.AttachCurrentThread();
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("setVisibility", visible);
		}
	}

	private static void _showOfferWall()
	{
		AndroidJNI.AttachCurrentThread();
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("showOfferWall");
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
	
	private static void _close()
	{
		AndroidJNI.AttachCurrentThread();
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("close");
		}
	}

	private static void _setGravity(int gravity)
	{
		AndroidJNI.AttachCurrentThread();
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("setGravity", gravity);
		}
	}
}
