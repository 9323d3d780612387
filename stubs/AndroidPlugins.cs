// Stand-ins for the Java side of the game's Android plugins, the classes its wrappers name through
// AndroidJavaClass (each here under its Java name): the ad banners (AdMob, AdWo), the offer walls (DianJin, Metaps,
// Umeng), Google Analytics, the old Facebook wall-post plugin, and Unity's own UnityPlayer (the current activity,
// UnitySendMessage). They keep the state a test looks at (the banner shown, the tracker running, the posts) and
// answer through UnitySendMessage to the listener object the wrapper named, as the Java plugins do. No ad service is here: a banner is blank, an offer wall has no offers, the
// point balance is 0 and a consume is refused; nothing reaches Google or Facebook.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		/// <summary>
		/// In Unity, currentActivity is whatever activity is running the game and is set when it
		/// starts. In this stub it is one object of the activity class, made once when the class
		/// loads, and it never changes.
		/// </summary>
		public static readonly AndroidJavaObject currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

		public static void UnitySendMessage(string gameObject, string method, string message) { Engine.UnitySendMessage(gameObject, method, message); }
	}

	public class UnityPlayerActivity { }
}

namespace com.UnityAdMobPlugin
{
	// A banner; it loads a blank ad (shown nowhere) and says so to "AdMobPlugin#".
	public class AdMobWrapper
	{
		public static bool visible;

		public static void create(string adUnitID, int bannerSize)
		{
			visible = true;
			com.unity3d.player.UnityPlayer.UnitySendMessage("AdMobPlugin#", "adViewDidReceiveAd", string.Empty);
		}

		public static void setVisibility(bool visible) { AdMobWrapper.visible = visible; }

		public static void setGravity(int gravity) { }
	}
}

namespace com.UnityAdWoPlugin
{
	// The AdWo banner: the same calls and answers as the AdMob one.
	public class AdWoWrapper : com.UnityAdMobPlugin.AdMobWrapper { }
}

namespace com.UnityDianJinPlugin
{
	// The DianJin offer wall, answering "DianJinPlugin#": activated at init; the wall opens with no offers and closes.
	public class DianJinWrapper
	{
		public static void init(int app_id, string app_key) { Send("DianJinActiveSuccess", string.Empty); }

		public static void setVisibility(bool visible) { }

		public static void showOfferWall()
		{
			Send("DianJinOfferWallStart", string.Empty);
			Send("DianJinOfferWallDestroy", string.Empty);
		}

		public static void getBalance() { Send("DianJinGetBalanceSuccess", "0"); }

		public static void consume(int amount) { Send("DianJinConsumeNoEnough", string.Empty); }

		public static void close() { }

		public static void setGravity(int gravity) { }

		static void Send(string method, string message) { com.unity3d.player.UnityPlayer.UnitySendMessage("DianJinPlugin#", method, message); }
	}
}

namespace com.UnityMetapsPlugin
{
	// The Metaps offer wall, answering "MetapsPlugin#"; it has no failure message, so a refused consume says nothing.
	public class MetapsWrapper
	{
		public static void init(string packageName) { }

		public static void showOfferWall(AndroidJavaObject activity) { Send("MetapsOfferWallStart", string.Empty); }

		public static void getBalance() { Send("MetapsGetBalanceSuccess", "0"); }

		public static void consume(int amount) { }

		static void Send(string method, string message) { com.unity3d.player.UnityPlayer.UnitySendMessage("MetapsPlugin#", method, message); }
	}
}

namespace com.UnityUmengPlugin
{
	// The Umeng offer wall: no answers (its wrapper listens for none).
	public class UmengWrapper
	{
		public static void init() { }

		public static void showOfferWall() { }
	}
}

namespace com.UnityGoogleAnalyticsPlugin
{
	// The tracker: started with an account, it takes events while it runs.
	public class GoogleAnalyticsPlugin
	{
		public static string account;
		public static bool tracking;

		public static bool StartTrackerWithAccountID(string accountID, string pageName)
		{
			account = accountID;
			tracking = true;
			return true;
		}

		public static bool TrackeEvent(string category, string action, string label, int value) { return tracking; }

		public static void StopTracker() { tracking = false; }
	}
}

namespace com.UnityFacebookPlugin
{
	// The wall post: kept, and answered as sent whole (its progress, then done) to the listener
	// "FacebookCallbackListener#<post id>".
	public class FacebookWrapper
	{
		public static readonly List<string> posts = new List<string>();

		public static void prepareFacebookWithAppId(string appId) { }

		public static void postToWall(string postStream, int postId)
		{
			string listener = "FacebookCallbackListener#" + postId;
			posts.Add(postStream);
			com.unity3d.player.UnityPlayer.UnitySendMessage(listener, "onSendBodyData", postStream.Length + "/" + postStream.Length);
			com.unity3d.player.UnityPlayer.UnitySendMessage(listener, "onFinish", string.Empty);
		}

		public static void logoutFacebook() { }
	}
}
