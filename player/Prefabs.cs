// The player's scene table (what each scene's root objects carry) and prefab table (the prefabs whose name
// differs from the class they carry, with the parts the game finds in them), standing in for the game's Unity
// scenes and prefabs, which are not here. What an editor script baked into a prefab (references found by name,
// buttons wired to their target) is done by the setup actions.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Prefabs
{
	public static void Fill()
	{
		Engine.scenes["Scene_Start"] = () => Root("ScaleResolution", typeof(ScaleResolution));
		Engine.scenes["Scene_NewLobby"] = () => { Root("PopPanel"); Root("GameInitial", typeof(GameInitial)); };
		Engine.scenes["Scene_Loading"] = () => { Root("PopPanel"); Root("ManagerLoading", typeof(ManagerLoading)); };
		Engine.scenes["Scene_Stage"] = () =>
		{
			Root("PopPanel");
			Root("GamePlay");
			Root("BlackBG");
			Root("PanelSmallIcon");
			Root("NewManagerStage", typeof(NewManagerStage));
		};

		Engine.blankFieldClasses.Add("UIButtonFunctionalIntegrate");

		Engine.prefabs["RootDownLoad"] = new[] { ":UIDownLoad,AudioListener" };
		Engine.prefabs["LoadingCircle"] = new[] { ":UIPanel", "Label:UILabel" };
		Engine.prefabs["Loading"] = new[] { ":ContentLoading" };
		Engine.prefabs["PopPanelOption"] = new[] { ":OptionPopPanel" };
		Engine.prefabs["PopPanelStage"] = new[] { ":PopPanelStage,TweenFadeIn", "uiTop:UITop" };
		Engine.prefabs["ComDailyReward"] = new[] { ":ComReward" };
		Engine.prefabs["ComponentCharacterMini"] = new[] { ":ComponentCharacterInfoMini" };
		Engine.prefabs["PanelGamePlay"] = new[] { ":GamePlay" };
		Engine.prefabs["PanelHelp"] = new[] { ":GameInfo" };
		Engine.prefabs["PanelNewStuff"] = new[] { ":GameNewStuff" };
		Engine.prefabs["UIPlayStory"] = new[] { ":GameStory" };
		Engine.prefabs["UIPlayDialog"] = new[] { ":GameDialog" };
		Engine.prefabs["UIPlayPause"] = new[] { ":GamePause" };
		Engine.prefabs["UIPlayFail"] = new[] { ":GameFail" };
		Engine.prefabs["UIPlaySuccess"] = new[] { ":GamePass" };
		Engine.prefabs["UIPlayResult"] = new[] { ":GameResult" };
		Engine.prefabs["UIPlayMissionResult"] = new[] { ":GameMissionResult" };
	}

	static GameObject Root(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
}
