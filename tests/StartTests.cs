using System.Linq;
using UnityEngine;
using Xunit;

// The start (issue 5) and the login screen against the server stand-in (issue 4).
public class StartTests
{
	[Fact]
	public void OfflineStartReachesTheLobbyWithTheTablesRead()
	{
		TestGame.Fresh(false);
		Assert.Equal("Scene_NewLobby", Engine.Scene);
		Assert.True(ManagerLobby.self.gameObject.activeInHierarchy);
		Assert.NotEmpty(TableCharacter.list);
		Assert.Equal("10000000", UIResourcesInfo.self.labelGold.text);
		Assert.True(ComponentStageInfo.Get(101001).spriteLock.gameObject.activeSelf == false);
	}

	[Fact]
	public void RegisterThenLogInReachesTheLobbyFilledFromTheServer()
	{
		TestGame.Fresh(true);
		Assert.True(ManagerLoginMenu.self.gameObject.activeInHierarchy);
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
		Assert.Equal(string.Empty, MemberProfile.token);
	}

	[Fact]
	public void MaintenanceReachesItsHandler()
	{
		TestGame.Fresh(true);
		TestGame.Do("click bmLogin", "type Login/inputAccount tester@fanta.test", "type Login/inputPassword tester1", "click Login/LoginButton", "wait 2");
		TestGame.server.maintenance = true;
		ManagerLobby.self.CheckEvent();
		Engine.Run(1f);
		Assert.Contains(Engine.Objects, g => g.activeInHierarchy && g.GetComponent<UILabel>() != null && g.GetComponent<UILabel>().text == MyTips.GetTip(10006));
	}
}
