using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Starts the program as `dotnet run --project host` does, with its saved data in a fresh folder.
static class Play
{
	public static string DataPath;
	// What the program printed, a line each.
	public static List<string> Log;

	public static void Start()
	{
		DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		Log = new List<string>();
		Engine.Output = Log.Add;
		Host.Setup();
		Host.Start();
	}

	// Runs the commands, one a line, as typed at the start.
	public static void Type(params string[] lines)
	{
		foreach (string line in lines) Host.Execute(line);
	}

	public const long Day = 24L * 60 * 60 * 1000;

	// Past the opening into the Menu, with today's bonus taken; quiet: the first-time windows seen too.
	public static MenuControl Menu(bool quiet = true)
	{
		GlobalObject.SetFlag(0, 1);
		if (quiet)
		{
			foreach (int f in new[] { 3, 4, 5, 7 }) GlobalObject.SetFlag(f, 1);
			GlobalObject.SetFlag(6, 2);
			GlobalObject.SetFlag(25, GlobalObject.instance.gGameAppVersion);
		}
		GlobalObject.SetFlag((int)GlobalObject.eFLAG.eFLAG_DAILY_BONUS_DAY, (int)((GlobalObject.GetTime() - 10800000) / Day));
		Type("call TitleScene.OnClickGameStart", "wait 0.1");
		return Find<MenuControl>();
	}

	public static T Find<T>() where T : Component
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}
}

// A job test: the program starts afresh, and no job passes while the game's code logged an exception.
public abstract class JobTests : IDisposable
{
	protected JobTests()
	{
		Play.Start();
	}

	public virtual void Dispose()
	{
		Assert.DoesNotContain(Play.Log, l => l.StartsWith("[Exception]"));
	}

	// The active scene objects of that name.
	protected static IEnumerable<GameObject> Shown(string name)
	{
		return Engine.SceneObjects().Where(go => go.activeInHierarchy && go.name == name);
	}
}
