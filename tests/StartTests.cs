/*
 * Each test starts the game afresh with TestGame.Fresh, offline or online, then either drives the
 * screens by commands or calls lobby and network code directly. After each call it runs the engine
 * for a second or more so that replies arrive, then checks the scene, the profile and the server's
 * accounts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The start and the login screen against the server stand-in.
public class StartTests
{
	[Fact]
	public void OfflineStartReachesTheLobbyWithTheTablesRead()
	{
		TestGame.Fresh(false);
		Assert.Equal("Scene_NewLobby", Engine.Scene);
		Assert.True(ManagerLobby.self.gameObject.activeInHierarchy);
		Assert.NotEmpty(TableCharacter.list);
		// Offline gold reads 10000000, against 1000 for a newly registered online account.
		Assert.Equal("10000000", UIResourcesInfo.self.labelGold.text);
		// An inactive lock sprite means stage 101001 is open from the start.
		Assert.True(ComponentStageInfo.Get(101001).spriteLock.gameObject.activeSelf == false);
	}

	[Fact]
	public void RegisterThenLogInReachesTheLobbyFilledFromTheServer()
	{
		TestGame.Fresh(true);
		Assert.True(ManagerLoginMenu.self.gameObject.activeInHierarchy);
		// Registration ends on an alert; its first button is clicked, then two seconds run so the
		// lobby fills from the server's answer.
		TestGame.Do("click bmRegister", "type Register/inputAccount bob@x.com", "type Register/inputPassword secret1",
			"type Register/inputCheckPassword secret1", "type Register/inputName Bob", "click Register/LoginButton",
			"click PopPanelAlertMessage OnClick1", "wait 2");
		Assert.Contains(TestGame.server.accounts, a => a.nick == "Bob");
		Assert.True(ManagerLobby.self.gameObject.activeInHierarchy);
		Assert.Equal("Bob", MemberProfile.name);
		Assert.Equal(1000, MemberProfile.gold);
		Assert.NotEqual(string.Empty, MemberProfile.token);
	}

	[Fact]
	public void AWrongPasswordIsRefusedWithTheScreensTip()
	{
		TestGame.Fresh(true);
		TestGame.Do("click bmLogin", "type Login/inputAccount tester@fanta.test", "type Login/inputPassword wrong99", "click Login/LoginButton", "wait 1");
		Assert.Equal(MyTips.GetTip(8), TestGame.Find<ContentLogin>("Login").labelWarning.text);
		// A refused login keeps no token.
		Assert.Equal(string.Empty, MemberProfile.token);
	}

	[Fact]
	public void MaintenanceReachesItsHandler()
	{
		TestGame.Fresh(true);
		TestGame.LogIn();
		// Maintenance is switched on only after login, so it is CheckEvent's request that meets
		// it; one second lets the reply reach the handler showing tip 10006.
		TestGame.server.maintenance = true;
		ManagerLobby.self.CheckEvent();
		Engine.Run(1f);
		Assert.Contains(Engine.Objects, g => g.activeInHierarchy && g.GetComponent<UILabel>() != null && g.GetComponent<UILabel>().text == MyTips.GetTip(10006));
	}

	// Leaving and starting again: the saved token logs in (CheckToken), nothing is downloaded again, the save stays.
	[Fact]
	public void StartingAgainLogsInWithTheSavedTokenAndDownloadsNothing()
	{
		TestGame.Fresh(true);
		TestGame.LogIn();
		TestGame.Do("quit");
		TestGame.Restart();
		Assert.True(ManagerLobby.self.gameObject.activeInHierarchy);
		Assert.Equal(TestGame.server.accounts[0].token, MemberProfile.token);
		// A packIndex of 0 means no patch pack was fetched again.
		Assert.Equal(0, GameInitial.self.packIndex);
		Assert.Equal("pack_v1", GameSaveLoad.LoadLastUpdate());
	}

	// An expired token is answered 1040: the token is changed and the refused request sent again.
	[Fact]
	public void AnExpiredTokenIsRefreshedAndTheRequestSentAgain()
	{
		TestGame.Fresh(true);
		TestGame.LogIn();
		string old = MemberProfile.token;
		TestGame.server.ExpireTokens();
		// One second of engine time covers the refusal, the token refresh and the resend, with no
		// alert left open.
		ManagerReceive.FetchActivity();
		Engine.Run(1f);
		Assert.NotEqual(old, MemberProfile.token);
		Assert.Equal(TestGame.server.accounts[0].token, MemberProfile.token);
		Assert.Null(Player.Find("PopPanelAlertMessage"));
	}

	// A connection error brings the network dialog; its OK restarts to the login screen.
	[Fact]
	public void AConnectionErrorLeadsBackToTheLogin()
	{
		TestGame.Fresh(true);
		TestGame.LogIn();
		TestGame.server.Stop();
		ManagerLobby.self.CheckEvent();
		Engine.Run(1f);
		Assert.Equal(MyTips.GetTip(10003), TestGame.Find<PopPanelAlertMessage>("PopPanelAlertMessage").labelContent.text);
		// After OK, six seconds let the restart land on the lobby scene with the login menu
		// active.
		TestGame.Do("click PopPanelAlertMessage OnClick1", "wait 6");
		Assert.Equal("Scene_NewLobby", Engine.Scene);
		Assert.True(ManagerLoginMenu.self.gameObject.activeInHierarchy);
	}
}
