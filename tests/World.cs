using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world with one clock, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh install and builds its scene as the example does.
/// </summary>
static class World
{
	static World ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (Path.GetTempPath (), "workshop-tests-" + Environment.ProcessId + ".txt"));
	}

	public static void FreshInstall ()
	{
		Preferences.Instance.Reset ();
		Input.SetAxis ("Horizontal", 0);
		Input.SetAxis ("Vertical", 0);
	}

	public static MenuScene Menu ()
	{
		MenuScene menu = null;
		Engine.Load (() => menu = Scenes.Menu ());
		Engine.Frame ();
		return menu;
	}

	/// <summary>
	/// The game scene at that level with what build adds to it, its scripts awake but not yet
	/// started.
	/// </summary>
	public static GameScene Game (int level = 1, Action<GameScene> build = null, int levels = 10)
	{
		Preferences.Instance.Level = level;
		GameScene scene = null;
		Engine.Load (() => {
			scene = Scenes.Game (levels);
			build?.Invoke (scene);
		});
		return scene;
	}

	/// <summary>
	/// Holds the action button until the progress bar reaches that fill, then lets go.
	/// </summary>
	public static void Work (GameScene scene, float release)
	{
		scene.mechanic.Working (true);
		while (scene.progressBar.fillAmount < release) {
			Engine.Frame ();
		}
		scene.mechanic.Working (false);
		Engine.Run (2);
	}

	public static string Output (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	public static Button[] Buttons (int count, GameObject parent)
	{
		Button[] buttons = new Button[count];
		for (int i = 0; i < count; i++) {
			buttons [i] = Scenes.Ui<Button> ("Button " + i, parent);
		}
		return buttons;
	}
}
