using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh as the player program does: a clean engine, the game's static state as at load, an
// empty PlayerPrefs folder and, online, a server stand-in of its own (which also serves the patch).
public static class TestGame
{
	public static GameServer server;

	public static void Fresh(bool online)
	{
		Reset();
		server = new GameServer(Path.Combine(AppContext.BaseDirectory, "patch"));
		int port = server.Start(0);
		Environment.SetEnvironmentVariable("GAME_SETTING", "server=http://127.0.0.1:" + port + "/;patch_server=http://127.0.0.1:" + port + "/patch/" + (online ? string.Empty : ";isOnline=0"));
		Player.Start();
		Engine.Run(6f);
	}

	// The game started again on the same phone (same PlayerPrefs) against the same server.
	public static void Restart()
	{
		GameServer kept = server;
		server = null;
		Reset(true);
		server = kept;
		Player.Start();
		Engine.Run(6f);
	}

	public static void LogIn()
	{
		Do("click bmLogin", "type Login/inputAccount tester@fanta.test", "type Login/inputPassword tester1", "click Login/LoginButton", "wait 2");
	}

	// A clean engine and game state, PlayerPrefs in a new empty folder. The game's static fields go back to what
	// they held when its classes were first set up (copies of that, taken once).
	public static void Reset()
	{
		Reset(false);
	}

	// keepPrefs: the same PlayerPrefs folder, as when the game starts again on the same phone.
	public static void Reset(bool keepPrefs)
	{
		if (server != null) server.Stop();
		server = null;
		if (statics == null)
		{
			statics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in assemblies.SelectMany(a => a.GetTypes()))
			{
				if (t.IsGenericTypeDefinition) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) statics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null), new Dictionary<object, object>(ReferenceEqualityComparer.Instance))));
			}
		}
		foreach (KeyValuePair<FieldInfo, object> s in statics)
			s.Key.SetValue(null, Copy(s.Value, new Dictionary<object, object>(ReferenceEqualityComparer.Instance)));
		Engine.Reset();  // after the copies, so that every test starts the engine alike (time, random numbers)
		if (!keepPrefs)
		{
			string prefs = Path.Combine(Path.GetTempPath(), "fs-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(prefs);
			Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefs);
		}
		Prefabs.Fill();
	}

	static readonly Assembly[] assemblies = { typeof(GameInitial).Assembly, typeof(NativeAlertView).Assembly };
	static List<KeyValuePair<FieldInfo, object>> statics;

	// A deep copy of the game's own objects, arrays and collections; engine objects, delegates and the rest as they are.
	static object Copy(object o, Dictionary<object, object> done)
	{
		if (o == null || o is UnityEngine.Object || o is Delegate || o is string) return o;
		Type t = o.GetType();
		if (t.IsPrimitive || t.IsEnum) return o;
		if (!t.IsArray && !assemblies.Contains(t.Assembly) && !(t.Namespace ?? string.Empty).StartsWith("System.Collections")) return o;
		object copy;
		if (done.TryGetValue(o, out copy)) return copy;
		if (t.IsArray)
		{
			Array a = (Array)o, c = (Array)a.Clone();
			done[o] = c;
			if (!t.GetElementType().IsPrimitive)
				for (int i = 0; i < a.Length; i++) c.SetValue(Copy(a.GetValue(i), done), i);
			return c;
		}
		copy = RuntimeHelpers.GetUninitializedObject(t);
		done[o] = copy;
		for (Type k = t; k != null; k = k.BaseType)
			foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				f.SetValue(copy, Copy(f.GetValue(o), done));
		return copy;
	}

	public static string Do(params string[] commands)
	{
		return string.Concat(commands.Select(Player.Command));
	}

	public static T Find<T>(string name) where T : Component
	{
		GameObject go = Player.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}
}
