using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game on the engine stand-in from the repository root, with a fresh save folder.</summary>
static class TestWorld
{
	public static readonly string Root = FindRoot();

	public static string DataPath { get; private set; }

	public static void Boot(string dataPath = null)
	{
		Directory.SetCurrentDirectory(Root);
		DataPath = dataPath ?? Directory.CreateTempSubdirectory("game-test-").FullName;
		EngineLoop.Boot(GameStart.Scenes, DataPath, typeof(GameStart).Assembly);
	}

	/// <summary>Boots, then loads the menu scene as the loading page's start button does.</summary>
	public static void BootMenu(string dataPath = null)
	{
		Boot(dataPath);
		Application.LoadLevel(GameStart.Scenes[1]);
		EngineLoop.RunFrames(2);
	}

	static string FindRoot()
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "Assets", "csv")))
			dir = Path.GetDirectoryName(dir);
		return dir;
	}
}
