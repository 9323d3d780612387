// The start: plays the Unity player's part for the game's scripts and no more. Unless GAME_SETTING already names
// a server, it starts the server stand-in (which also serves the patch folder) and gives the game its addresses
// through GAME_SETTING; it fills the engine's
// scene table and prefab table (Prefabs.cs), loads scene 0 (Scene_Start) and runs frames; typed commands on
// standard input stand in for the touch screen and the display:
//   click <object> [method]   touch the object (OnPress, OnClick), or send it method as a UIButtonMessage would
//                             (show lists a panel's button methods as <method>); the screen feels the touch
//                             for a frame ("tap to continue"); "click alert <n>" presses button n of the native
//                             alert box on top
//   press <object>            hold the object down (OnPress true): a weapon button fires while held
//   release <object>          let it go (OnPress false, OnClick)
//   touch <x> <y>             a finger held on the screen at pixel x y (0 0 bottom left), moved there when it is
//                             down already: the move stick takes it in the bottom-left quarter; "touch" lifts it
//   type <object> <text>      fill the object's UIInput, or set its UISlider's value (0 to 1)
//   pause / resume            the phone sends the game to the background / brings it back (OnApplicationPause)
//   wait <seconds>            run frames
//   show                      print the active widgets: object path, label text, sprite name
//   quit                      leave the game (PlayerPrefs are written)
// Options: --offline (the game's offline mode). The start runs 5 seconds before the first command; without
// input it prints the screen then.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Player
{
	public static int Main(string[] args)
	{
		string given = Environment.GetEnvironmentVariable("GAME_SETTING") ?? string.Empty;
		GameServer server = null;
		string setting = args.Contains("--offline") ? "isOnline=0;" : string.Empty;
		if (!given.Contains("server="))
		{
			server = new GameServer(Path.Combine(AppContext.BaseDirectory, "patch"));
			int port = server.Start(0);
			setting += "server=http://127.0.0.1:" + port + "/;patch_server=http://127.0.0.1:" + port + "/patch/;";
		}
		Environment.SetEnvironmentVariable("GAME_SETTING", setting + given);

		Start();
		Engine.Run(5f);
		int commands = 0;
		if (!Console.IsInputRedirected) Console.Write("> ");
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null; commands++)
		{
			Console.Write(Command(line));
			if (!Console.IsInputRedirected && !Engine.quit) Console.Write("> ");
		}
		if (commands == 0) Console.Write(Command("show"));
		if (!Engine.quit) Engine.Quit();
		if (server != null) server.Stop();
		return 0;
	}

	// The engine made ready for the game, and scene 0 loaded.
	public static void Start()
	{
		Prefabs.Fill();
		Engine.LoadScene("Scene_Start");
	}

	public static string Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return string.Empty;
		switch (w[0])
		{
			case "click":
				if (w.Length < 2) return "click <object> [method]\n";
				Engine.Tap();
				string done = w[1] == "alert" ? (NativeAlertView.Press(w.Length > 2 ? int.Parse(w[2]) : 0) ? string.Empty : "no alert\n") : Click(w[1], w.Length > 2 ? w[2] : null);
				Engine.Run(0.2f);
				return done;
			case "press":
			case "release":
				if (w.Length < 2) return w[0] + " <object>\n";
				GameObject held = Find(w[1]);
				if (held == null) return "no object " + w[1] + "\n";
				held.SendMessage("OnPress", w[0] == "press", SendMessageOptions.DontRequireReceiver);
				if (w[0] == "release") held.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Engine.Run(0.2f);
				return string.Empty;
			case "touch":
				string[] xy = line.Trim().Split(' ');
				Engine.Finger(xy.Length > 2 ? new Vector2(float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[2], System.Globalization.CultureInfo.InvariantCulture)) : (Vector2?)null);
				Engine.Run(0.2f);
				return string.Empty;
			case "type":
				if (w.Length < 2) return "type <object> <text or value>\n";
				GameObject field = Find(w[1]);
				UIInput input = field == null ? null : field.GetComponent<UIInput>();
				UISlider slider = field == null ? null : field.GetComponent<UISlider>();
				if (input == null && slider == null) return "no input " + w[1] + "\n";
				if (slider != null) slider.sliderValue = float.Parse(w.Length > 2 ? w[2] : "0", System.Globalization.CultureInfo.InvariantCulture);
				else input.text = w.Length > 2 ? w[2] : string.Empty;
				Engine.Run(0.2f);
				return string.Empty;
			case "pause":
			case "resume":
				Engine.Pause(w[0] == "pause");
				Engine.Run(0.2f);
				return string.Empty;
			case "wait":
				Engine.Run(w.Length > 1 ? float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
				return string.Empty;
			case "show":
				return Show();
			case "quit":
				Engine.Quit();
				return string.Empty;
			default:
				return "commands: click, press, release, touch, type, pause, resume, wait, show, quit\n";
		}
	}

	// The active object with that path, path end or name (a copy's "(Clone)…" may be left out); the newest first.
	public static GameObject Find(string name)
	{
		return Engine.Objects.Where(g => g.activeInHierarchy && (g.name == name || g.name.StartsWith(name + "(Clone)") || Engine.PathOf(g) == name || Engine.PathOf(g).EndsWith("/" + name))).LastOrDefault();
	}

	// A touch reaches an object only through an enabled collider, when it has one (NGUI's rule).
	static string Click(string name, string method)
	{
		GameObject go = Find(name);
		if (go == null) return "no object " + name + "\n";
		Collider c = go.GetComponent<Collider>();
		if (c != null && !c.enabled) return name + " does not take touches now\n";
		if (method != null)
		{
			go.SendMessage(method, go, SendMessageOptions.DontRequireReceiver);
			return string.Empty;
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return string.Empty;
	}

	// The screen: every active widget with something to show, and the native alert on top.
	public static string Show()
	{
		StringBuilder b = new StringBuilder();
		b.AppendLine("scene " + Engine.Scene);
		foreach (GameObject go in Engine.Objects.ToArray())
		{
			if (!go.activeInHierarchy) continue;
			List<string> parts = new List<string>();
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled && label.text.Length > 0) parts.Add("\"" + label.processedText.Replace("\n", "\\n") + "\"");
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled && sprite.spriteName.Length > 0) parts.Add("sprite " + sprite.spriteName);
			if (sprite != null && sprite.enabled && sprite.fillAmount < 1f) parts.Add("fill " + sprite.fillAmount.ToString("0.00"));
			UIInput input = go.GetComponent<UIInput>();
			if (input != null) parts.Add("input \"" + (input.isPassword ? new string('*', input.text.Length) : input.text) + "\"");
			UICheckbox check = go.GetComponent<UICheckbox>();
			if (check != null) parts.Add(check.isChecked ? "[x]" : "[ ]");
			UISlider slider = go.GetComponent<UISlider>();
			if (slider != null) parts.Add("slider " + slider.sliderValue.ToString("0.00"));
			if (go.GetComponent<UIButtonMessage>() != null || go.GetComponent<UIEventListener>() != null) parts.Add("[button]");
			foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
				if (m is BasePopPanel || m is GameBase)
					parts.AddRange(m.GetType().GetMethods().Where(h => h.Name.StartsWith("On") && h.GetParameters().Length == 1 && h.GetParameters()[0].ParameterType == typeof(GameObject)).Select(h => "<" + h.Name + ">"));
			if (parts.Count > 0) b.AppendLine(Engine.PathOf(go) + ": " + string.Join(" ", parts));
		}
		foreach (NativeAlertView.Alert a in NativeAlertView.open)
			b.AppendLine("alert \"" + a.title + "\" \"" + a.message + "\" " + string.Join(" ", a.buttons.Select((t, i) => "[" + i + " " + t + "]")));
		return b.ToString();
	}
}
