/*
 * Checks the level flow: starting from the saved level, completing or failing a level, stepping
 * through markers and instructions, joystick movement and saved preferences. Each test starts from
 * World.FreshInstall, and most build a game scene and run one frame so start-up logic has run
 * before asserting. Level n is read from Levels[n - 1].
 */
using System;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void LevelStartsFromTheSavedLevel ()
	{
		World.FreshInstall ();
		// Level 2's spawn point is moved to (3, 0, 4), so the player's x of 3 shows that the
		// level-2 spawn point was used.
		GameScene scene = World.Game (2, s => s.manager.Levels [1].SpawnPoint.position = new Vector3 (3, 0, 4));
		Engine.Frame ();
		Level_Data level = scene.manager.Levels [1];
		Assert.Equal (2, scene.manager.CurrentLevel);
		Assert.True (level.LevelObject.activeSelf);
		Assert.False (scene.manager.Levels [0].LevelObject.activeSelf);
		Assert.Equal (3, scene.player.transform.position.x);
		// Default level data gives one objective and bike 1. The level's own instruction is shown,
		// and an untimed level keeps the timer hidden.
		Assert.Equal (1, scene.manager.Objectives);
		Assert.Equal (1, scene.manager.bike);
		Assert.Equal (level.Instruction, scene.manager.Dialogues.InstructionText.text);
		Assert.True (scene.manager.Dialogues.Instruction_Panel.activeSelf);
		Assert.False (scene.manager.Dialogues.Timer.activeSelf);
	}

	[Fact]
	public void LastObjectiveCompletesTheLevelAndSavesTheNext ()
	{
		World.FreshInstall ();
		// With an objective of 2, the first decrement and check leaves LevelComplete hidden. The
		// second shows it and saves level 2 as the next level.
		GameScene scene = World.Game (1, s => s.manager.Levels [0].Objective = 2);
		Engine.Frame ();
		scene.manager.Objectives--;
		scene.manager.LevelCheck ();
		Assert.False (scene.manager.Dialogues.LevelComplete.activeSelf);

		scene.manager.Objectives--;
		scene.manager.LevelCheck ();
		Assert.True (scene.manager.Dialogues.LevelComplete.activeSelf);
		Assert.Equal (2, Preferences.Instance.Level);

		// Level 2, built as shown here, is finished by one decrement. FinalComplete shows instead
		// of LevelComplete, and the saved level stays at 2.
		scene = World.Game (2, null, 2);
		Engine.Frame ();
		scene.manager.Objectives--;
		scene.manager.LevelCheck ();
		Assert.True (scene.manager.Dialogues.FinalComplete.activeSelf);
		Assert.False (scene.manager.Dialogues.LevelComplete.activeSelf);
		Assert.Equal (2, Preferences.Instance.Level);
	}

	[Fact]
	public void TimedLevelFailsWhenItsTimeRunsOut ()
	{
		World.FreshInstall ();
		GameScene scene = World.Game (1, s => {
			// With a limit of 2 s, the timer shows "1" and the countdown sound is on after 1.5 s.
			// By 2.1 s the level has failed.
			s.manager.Levels [0].isTimeBased = true;
			s.manager.Levels [0].LevelTime = 2;
		});
		Engine.Run (1.5f);
		Game_Dialogues dialogs = scene.manager.Dialogues;
		Assert.True (dialogs.Timer.activeSelf);
		Assert.Equal ("1", dialogs.Timer_txt.text);
		Assert.True (scene.manager.SFX.CoundDownSFX.activeSelf);

		Engine.Run (0.6f);
		Assert.True (dialogs.LevelFailed.activeSelf);
		Assert.Same (scene.manager.SFX.LevelFailedSFX, scene.manager.SFX.FXAudioSource.clip);
		// After the level has failed, clearing every objective must not bring up LevelComplete.
		scene.manager.Objectives = 0;
		scene.manager.LevelCheck ();
		Assert.False (dialogs.LevelComplete.activeSelf);
	}

	[Fact]
	public void MarkersAndInstructionsAdvanceAndStopAtTheEnd ()
	{
		World.FreshInstall ();
		GameObject first = null, second = null;
		GameScene scene = World.Game (1, s => {
			first = Scenes.Hidden ("First marker");
			second = Scenes.Hidden ("Second marker");
			// Level 1's guide is replaced by two markers and two instructions. Only the first
			// marker is shown after start-up.
			s.levelController.levels [0] = new LevelGuide { markers = new[] { first, second }, instructions = new[] { "one", "two" } };
		});
		Engine.Frame ();
		Assert.True (first.activeSelf);
		Assert.False (second.activeSelf);
		scene.levelController.ActivateNextMarker ();
		Assert.True (second.activeSelf);
		// Advancing past the last marker must not throw.
		scene.levelController.ActivateNextMarker ();

		scene.levelController.ShowNextInstruction ();
		Assert.Equal ("one", scene.manager.Dialogues.InstructionText.text);
		// Instructions step from "one" to "two" and then stay on "two" when asked for more.
		scene.levelController.ShowNextInstruction ();
		scene.levelController.ShowNextInstruction ();
		Assert.Equal ("two", scene.manager.Dialogues.InstructionText.text);
	}

	[Fact]
	public void PlayerWalksByTheJoystickOnlyWhileItIsEnabled ()
	{
		World.FreshInstall ();
		GameScene scene = World.Game ();
		Engine.Frame ();
		// Full right input for 1 s moves the player by about one speed, to one decimal place. With
		// the joystick off, another second adds nothing.
		Input.SetAxis ("Horizontal", 1);
		Engine.Run (1);
		Assert.Equal (scene.hero.speed, scene.player.transform.position.x, 1);

		scene.hero.joystickEnabled = false;
		Engine.Run (1);
		Assert.Equal (scene.hero.speed, scene.player.transform.position.x, 1);
	}

	[Fact]
	public void SavedProgressSurvivesARunAndResetWipesIt ()
	{
		World.FreshInstall ();
		Preferences.Instance.Level = 4;
		Preferences.Instance.Coins = 50;
		Preferences.Instance.Paint3 = 1;
		Preferences.Instance.Vinyl5 = 1;
		Preferences.Instance.RemoveAds = 1;
		PlayerPrefs.SetInt ("IsFirsttime", 1);
		Engine.Quit ();

		// A new Preferences is made through its non-public constructor, so its values come only
		// from what Engine.Quit saved.
		Preferences next = (Preferences)Activator.CreateInstance (typeof(Preferences), true);
		Assert.Equal (4, next.Level);
		Assert.Equal (50, next.Coins);
		Assert.Equal (1, next.Paint3);
		Assert.Equal (1, next.Vinyl5);
		Assert.Equal (1, next.RemoveAds);

		// Reset puts Level back to 1, clears unlocked paints and sets IsFirsttime back to 0.
		next.Reset ();
		Assert.Equal (1, next.Level);
		Assert.Equal (0, next.Paint3);
		Assert.Equal (0, PlayerPrefs.GetInt ("IsFirsttime"));
	}
}
