using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ShopTests
{
	readonly ITestOutputHelper o;
	public ShopTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Explore()
	{
		TestGame.Fresh(true);
		o.WriteLine("before login: " + (ComponentStageInfo.Get(101001) != null) + " " + ManagerLobby.self);
		TestGame.Do("click bmLogin", "type Login/inputAccount tester@fanta.test", "type Login/inputPassword tester1", "click Login/LoginButton", "wait 2");
		o.WriteLine(FSActivity.list.Count + " " + FSActivity.list[0].bonus_stage.Count + " " + string.Join(",", FSActivity.FetchBonusForStage(101001)) + " " + string.Join(",", ComponentStageInfo.Get(101001).bonus) + " " + (ComponentStageInfo.current == null));
		var info = ComponentStageInfo.Get(101001);
		o.WriteLine("active " + info.gameObject.activeInHierarchy + " " + info.enabled);
		o.WriteLine(string.Join(",", info.bonus));
	}
}
