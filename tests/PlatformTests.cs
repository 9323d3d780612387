using System;
using System.Linq;
using System.Text.RegularExpressions;
using com.UnityAdMobPlugin;
using com.UnityFacebookPlugin;
using com.UnityGoogleAnalyticsPlugin;
using UnityEngine;
using Xunit;

// The phone's services through the game's own wrappers: the start's AppsFlyer, Facebook SDK and
// notifications, the native alert, and the plugin calls the game offers (ads, analytics, Game Center, wall post, rating).
public class PlatformTests
{
	[Fact]
	public void TheStartTracksWithAppsFlyerActivatesFacebookAndClearsTheNotifications()
	{
		// A notification left from an earlier run, so the empty list at the end shows the start
		// cleared it and did not just begin empty.
		LocalNotificationPlugin.AddNotification("left from the last run", "2000/01/01 00:00:00", 0, 0);
		// FB.appEvents is static and outlives each test, so it is emptied to leave only this
		// start's activation event.
		FB.appEvents.Clear();
		TestGame.Fresh(true);
		Assert.Equal("YOUR_APPSFLYER_DEV_KEY", PluginAppFlyer.devKey);
		Assert.Equal(new[] { "fb_mobile_activate_app" }, FB.appEvents);
		Assert.Empty(LocalNotificationPlugin.scheduled);
	}

	[Fact]
	public void PausingSchedulesTheRemindersAndStaminaFull()
	{
		TestGame.Fresh(true);
		TestGame.LogIn();
		FSLocalNotification.singleton = new GameObject("go").AddComponent<FSLocalNotification>();	// as its static initializer, run once per test process
		Engine.Pause(true);
		Assert.Equal(new[] { "Your heroes are waiting for you!", "The monsters are back. Come and help!", MyTips.GetTip(7035) },
			LocalNotificationPlugin.scheduled.Select(n => n.message));
		// The first reminder repeats 6 times, once a day: 24 * 3600 = 86400 s apart.
		Assert.Equal(6, LocalNotificationPlugin.scheduled[0].repeat);
		Assert.Equal(24 * 3600, LocalNotificationPlugin.scheduled[0].interval);
		// Resuming cancels every reminder that the pause scheduled.
		Engine.Pause(false);
		Assert.Empty(LocalNotificationPlugin.scheduled);
	}

	// The patch server is down at the start: the native alert's OK comes back to GameInitial, which tries again.
	[Fact]
	public void TheAlertsButtonComesBackToTheGame()
	{
		NativeAlertView.open.Clear();
		TestGame.Fresh(true);
		// The port is read from GAME_SETTING before the server stops, so the retry can find it
		// again on the same port; "...:8080/..." gives 8080.
		int port = int.Parse(Regex.Match(Environment.GetEnvironmentVariable("GAME_SETTING"), @":(\d+)/").Groups[1].Value);
		TestGame.Do("quit");
		TestGame.server.Stop();
		TestGame.Restart();
		Assert.Equal(MyTips.GetTip(10003), NativeAlertView.open.Last().message);
		TestGame.server.Start(port);
		// The wait gives GameInitial time to try again after the OK and reach the login menu.
		TestGame.Do("click alert 0", "wait 6");
		Assert.Empty(NativeAlertView.open);
		Assert.True(ManagerLoginMenu.self.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ManagerAdInitLoadsTheBannerHidden()
	{
		TestGame.Fresh(false);
		new GameObject("AdMobPlugin#").AddComponent<AdMobPlugin>();	// as its static initializer, run once per test process
		ManagerAd.Init();
		Engine.Run(0.1f);
		Assert.True(ManagerAd.bLoad);
		Assert.False(AdMobWrapper.visible);
	}

	[Fact]
	public void ManagerGoogleAnalyticsInitTracksUntilThePause()
	{
		TestGame.Fresh(false);
		ManagerGoogleAnalytics.Init();
		Assert.True(GoogleAnalyticsPlugin.tracking);
		Assert.Equal("UA-XXXXXXXX-X", GoogleAnalyticsPlugin.account);
		Engine.Pause(true);
		Assert.False(GoogleAnalyticsPlugin.tracking);
	}

	// Game Center is Apple's: on this phone the wrapper finds none, so nobody logs in and scores come back unsent.
	[Fact]
	public void MyGameCenterInitFindsNoGameCenter()
	{
		TestGame.Fresh(false);
		string failed = null;
		// The handler keeps the category of the failed report, which should be the prefix joined
		// to the second category name.
		GameCenterPlugin.onFailedToReportScore += (score, category, error) => failed = category;
		MyGameCenter.Init("fs", new[] { "rookie", "expert" });
		MyGameCenter.SendLeaderBoard(0, 1, 500);
		Assert.False(MyGameCenter.CheckAuthenticate());
		Assert.Equal("fs.expert", failed);
	}

	[Fact]
	public void AWallPostComesBackDone()
	{
		TestGame.Fresh(false);
		FacebookPlugin.initWithAppId("fs-app");
		FacebookPlugin.isEnabled = true;
		// A non-null start value, so the null checked below proves the callback ran with no error
		// and was not simply skipped.
		string error = "none yet";
		Assert.True(FacebookPlugin.postToWall(new FBPostStream { Name = "Fantashooting", Description = "Stage 3 cleared" }, e => error = e));
		Engine.Run(0.1f);
		Assert.Null(error);
		Assert.Equal(1f, FacebookPlugin.progress);
		Assert.Contains("Stage 3 cleared", FacebookWrapper.posts.Last());
	}

	[Fact]
	public void RatingTheAppPaysOnceAndIsNotAskedAgain()
	{
		TestGame.Fresh(false);
		ManagerRate.rate_count = 8;
		Assert.True(ManagerRate.CanRate());
		int gold = SAVEDATA.data.AllGold();
		ManagerRate.onRate(0);
		Assert.Equal(gold + 1000, SAVEDATA.data.AllGold());
		// Loading the saved rate again shows that onRate stored its answer and did not just change
		// memory.
		GameSaveLoad.LoadRate();
		Assert.False(ManagerRate.CanRate());
	}
}
