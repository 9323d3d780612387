/*
 * Forwards two calls, init and showOfferWall, to a Java wrapper's static methods, attaching the
 * thread first; unlike the other plugins it creates no GameObject and receives no callbacks.
 */
using UnityEngine;

public class UmengPlugin : MonoBehaviour 
{
	
	private static string nativeJavaClassName = "com.UnityUmengPlugin.UmengWrapper";

	//******************************************************************
	public static void Init()
	{
		_init();
	}
	
	public static void ShowOfferWall()
	{
		_showOfferWall();
	}

	//******************************************************************
	private static void _init()
	{
		AndroidJNI.AttachCurrentThread();
		using (AndroidJavaClass charClass = new AndroidJavaClass(nativeJavaClassName)) 
		{
			charClass.CallStatic("init");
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
}
