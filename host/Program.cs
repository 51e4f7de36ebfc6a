// The start, in the part of the Unity player: registers every scene's builder and the Resources assets, loads Title,
// then runs the player's commands from standard input, one a line (the README lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Setup registers everything once, Start loads Title, and Main feeds stdin lines to Execute until
/// quit, end of input or Engine.QuitRequested.
/// </summary>
public static class Host
{
	static bool setUp;

	public static void Setup()
	{
		// Repeated calls return here, so scenes and prefabs are registered only once.
		if (setUp) return;
		setUp = true;
		// Runs first, so the shared windows exist before any scene builder reads them.
		Build.MakeSharedPrefabs();
		TitleScenes.Register();
		MenuScene.Register();
		StageScenes.Register();
	}

	public static void Start()
	{
		// The engine is reset before Title loads, and one frame then runs the load.
		Engine.Reset();
		SceneManager.LoadScene("Title");
		Engine.Frame();
	}

	static void Print(string s)
	{
		Engine.Output(s);
	}

	// Live scene objects, the active ones first, each group in hierarchy order.
	static IEnumerable<GameObject> Objects()
	{
		// Enumerates the scene objects once into a list, then walks that list twice: active
		// objects first, then inactive ones.
		List<GameObject> all = Engine.SceneObjects().ToList();
		return all.Where(go => go.activeInHierarchy).Concat(all.Where(go => !go.activeInHierarchy));
	}

	static T Named<T>(string name, int k) where T : Selectable
	{
		// k counts from 0 among active objects with this name whose T is enabled and interactable,
		// so "tap CloseButton 1" picks the second match.
		return Objects().Where(go => go.activeInHierarchy && go.name == name).Select(go => go.GetComponent<T>())
			.Where(c => c != null && c.enabled && c.interactable).Skip(k).FirstOrDefault();
	}

	public static void Execute(string line)
	{
		Print("> " + line);
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "call": Call(w); break;
			case "tap":
				// The optional third word is the match index and defaults to 0.
				Button b = w.Length > 1 ? Named<Button>(w[1], w.Length > 2 ? int.Parse(w[2]) : 0) : null;
				if (b == null) { Print("error: no active button " + (w.Length > 1 ? w[1] : "")); return; }
				b.onClick.Invoke();
				Engine.Frame();
				break;
			case "touch":
				// Given no coordinates, the touch lands at the centre of the screen.
				Engine.Touch(w.Length > 2 ? new Vector3(Num(w[1]), Num(w[2]), 0) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
				Engine.Frame();
				break;
			case "key":
				if (w.Length < 2 || !Enum.TryParse(w[1], out KeyCode key)) { Print("error: unknown key"); return; }
				Engine.PressKey(key);
				Engine.Frame();
				break;
			case "slider":
				// The length test also guarantees that w[2] exists for the value.
				Slider s = w.Length > 2 ? Named<Slider>(w[1], 0) : null;
				if (s == null) { Print("error: no active slider " + (w.Length > 1 ? w[1] : "")); return; }
				s.value = Num(w[2]);
				Engine.Frame();
				break;
			// A wait with no number defaults to 0.
			case "wait": Engine.Run(w.Length > 1 ? Num(w[1]) : 0); break;
			case "screen": PrintScreen(); break;
			case "scene":
				if (w.Length < 2) { Print("error: scene NAME"); return; }
				SceneManager.LoadScene(w[1]);
				Engine.Frame();
				break;
			// Does nothing here. Main leaves its loop after this line has been echoed.
			case "quit": break;
			default: Print("error: unknown command " + w[0]); break;
		}
	}

	static float Num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Call(string[] w)
	{
		// Expects Component.Method, such as "call MenuControl.OnChangeSliderBGMVolume 0.5". The
		// 0.5 is converted to the parameter's type with the invariant culture.
		string[] cm = w.Length > 1 ? w[1].Split('.') : new string[0];
		if (cm.Length != 2) { Print("error: call Component.Method [arg]"); return; }
		// Takes the first component, active objects first, whose type name matches exactly.
		Component c = Objects().SelectMany(go => go.GetComponents<Component>()).FirstOrDefault(x => x != null && x.GetType().Name == cm[0]);
		if (c == null) { Print("error: no component " + cm[0]); return; }
		// Passing an argument selects the one-parameter overload, and omitting it selects the
		// parameterless one. The first method matching the name and count wins.
		int n = w.Length > 2 ? 1 : 0;
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(x => x.Name == cm[1] && x.GetParameters().Length == n);
		if (m == null) { Print("error: no method " + w[1] + " with " + n + " argument(s)"); return; }
		Engine.Call(c, m, n == 0 ? null : Convert.ChangeType(w[2], m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture));
		Engine.Frame();
	}

	static void PrintScreen()
	{
		// Lists only active objects, in SceneObjects order. A button that is not enabled or not
		// interactable is marked as disabled.
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!go.activeInHierarchy) continue;
			Text t = go.GetComponent<Text>();
			if (t != null && t.enabled) Print(go.name + ": " + t.text);
			Button b = go.GetComponent<Button>();
			if (b != null) Print("[button] " + go.name + (b.enabled && b.interactable ? "" : " (disabled)"));
		}
	}

	public static void Main()
	{
		Setup();
		Start();
		string line;
		// A failing command prints its exception type and message, and the loop goes on to the
		// next line.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			try { Execute(line); }
			catch (Exception e) { Print("error: " + e.GetType().Name + ": " + e.Message); }
			// The quit test comes after Execute, so the quit line is still echoed.
			if (line.Trim() == "quit") break;
		}
	}
}
