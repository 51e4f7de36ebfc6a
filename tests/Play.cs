using System;
using System.IO;
using UnityEngine;

// Starts the program as `dotnet run --project host` does, with its saved data in a fresh folder.
static class Play
{
	public static string DataPath;

	public static void Start()
	{
		DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		Host.Setup();
		Host.Start();
	}

	// Runs the commands, one a line, as typed at the start.
	public static void Type(params string[] lines)
	{
		foreach (string line in lines) Host.Execute(line);
	}

	public static T Find<T>() where T : Component
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}
}
