/*
 * Checks the workshop: the tool rack, tool choice at a station, the kick and battery stations, the
 * timing window of the lights task, paint colouring and the per-level action buttons. Tool number
 * n shows tools[n - 1], and level n's chore data is at index n - 1.
 */
using UnityEngine;
using Xunit;

public class WorkshopTests
{
	static Collider ColliderOf (GameObject o)
	{
		return o.GetComponent<Collider> ();
	}

	[Fact]
	public void ToolRackOpensHoldsTheToolAndClosesOnLeaving ()
	{
		World.FreshInstall ();
		GameScene scene = World.Game (9);
		Engine.Frame ();
		MechanicController mechanic = scene.mechanic;
		// Entering the rack shows level 9's first chore dialog and the tool holder, and hides the
		// speed toggle.
		scene.player.SendMessage ("OnTriggerEnter", ColliderOf (scene.rack));
		GameObject chore = mechanic.choreInstruction [8].dialog [0];
		Assert.True (chore.activeSelf);
		Assert.True (mechanic.toolSelectionHolder.activeSelf);
		Assert.False (mechanic.speedToggleButton.activeSelf);

		// The last selected tool wins: tool 1 leaves only tools[0] shown and opens the paint
		// dialog, and tool 4 opens the vinyl dialog.
		mechanic.SelectTool (2);
		mechanic.SelectTool (1);
		Assert.Equal (1, scene.manager.currentTool);
		Assert.True (scene.tools [0].activeSelf);
		Assert.False (scene.tools [1].activeSelf);
		Assert.True (mechanic.paintSelectionDialog.activeSelf);
		mechanic.SelectTool (4);
		Assert.True (mechanic.vinylSelectionDialog.activeSelf);

		// Leaving the rack hides the chore dialog and the tool holder again.
		scene.player.SendMessage ("OnTriggerExit", ColliderOf (scene.rack));
		Assert.False (chore.activeSelf);
		Assert.False (mechanic.toolSelectionHolder.activeSelf);
	}

	[Fact]
	public void RightToolStartsTheStationJobAndAWrongOneIsTold ()
	{
		World.FreshInstall ();
		GameScene scene = World.Game ();
		Engine.Frame ();
		// Tool 2 at the default station gives the wrong-tool message. Tool 3 is accepted.
		scene.mechanic.SelectTool (2);
		scene.station.gameObject.SendMessage ("OnTriggerEnter", ColliderOf (scene.player));
		Assert.Equal ("You have grabbed the wrong tool for this job.", scene.messageText.text);
		Assert.True (scene.messageDialog.activeSelf);

		scene.mechanic.SelectTool (3);
		scene.station.gameObject.SendMessage ("OnTriggerEnter", ColliderOf (scene.player));
		// Starting the job locks the joystick, puts the player on the station's spawn point and
		// hides the marker and collider. Action button 2 appears only after 1 s.
		Assert.False (scene.hero.joystickEnabled);
		Assert.Equal (scene.station.spawnPoint.position, scene.player.transform.position);
		Assert.False (scene.station.transform.Find ("Marker").gameObject.activeSelf);
		Assert.False (scene.station.GetComponent<BoxCollider> ().enabled);
		Assert.False (scene.actionButtons [2].activeSelf);
		Engine.Run (1);
		Assert.True (scene.actionButtons [2].activeSelf);
	}

	[Fact]
	public void KickPlaysByItselfAndGivesTheControlsBackAfterItsAnimation ()
	{
		World.FreshInstall ();
		PerformAction kick = null;
		GameScene scene = World.Game (4, s => kick = s.Station ("Kick"));
		Engine.Frame ();
		// The kick station starts its animation without any tool. It gives the joystick back by
		// 3.4 s, hides the action buttons and enables the level-4 bike collider.
		kick.gameObject.SendMessage ("OnTriggerEnter", ColliderOf (scene.player));
		Assert.Equal ("Kick", scene.player.GetComponent<Animator> ().playing);
		Assert.False (scene.manager.kickAutoOnce);
		Assert.False (scene.hero.joystickEnabled);
		Engine.Run (3.4f);
		Assert.True (scene.hero.joystickEnabled);
		Assert.False (scene.actionButtonHolder.activeSelf);
		Assert.True (kick.level4BikeCollider.enabled);
	}

	[Fact]
	public void ChargingStationOpensTheBatteryDialog ()
	{
		World.FreshInstall ();
		PerformAction battery = null;
		GameScene scene = World.Game (1, s => battery = s.Station ("Battery"));
		Engine.Frame ();
		// The battery station needs tool 10.
		scene.mechanic.SelectTool (10);
		battery.gameObject.SendMessage ("OnTriggerEnter", ColliderOf (scene.player));
		Assert.True (scene.batteryDialog.activeSelf);
		Assert.True (scene.manager.batteryCharged);
	}

	/// <summary>
	/// Takes a default scene up to the point where the lights station's action button shows, ready
	/// for World.Work.
	/// </summary>
	static GameScene AtLightsStation ()
	{
		GameScene scene = World.Game ();
		Engine.Frame ();
		scene.mechanic.SelectTool (3);
		scene.station.gameObject.SendMessage ("OnTriggerEnter", ColliderOf (scene.player));
		Engine.Run (1);
		return scene;
	}

	[Fact]
	public void ReleaseInsideTheWindowCompletesTheTask ()
	{
		World.FreshInstall ();
		GameScene scene = AtLightsStation ();
		// A value of 0.7 counts as inside the window: the lights turn on, the level completes and
		// control returns to the player.
		World.Work (scene, 0.7f);
		Assert.True (scene.mechanic.truckLights [0].activeSelf);
		Assert.Equal (0, scene.manager.Objectives);
		Assert.True (scene.manager.Dialogues.LevelComplete.activeSelf);
		Assert.Equal ("Well done!", scene.manager.Dialogues.InstructionText.text);
		Assert.True (scene.hero.joystickEnabled);
		Assert.False (scene.actionButtonHolder.activeSelf);
		Assert.False (scene.mechanic.taskUnderdoneDialog.activeSelf);
	}

	[Fact]
	public void ReleaseOutsideTheWindowShowsTheTaskUnderdoneDialog ()
	{
		World.FreshInstall ();
		GameScene scene = AtLightsStation ();
		// Both 0.3 and 0.9 fall outside the window. Each shows the underdone dialog and leaves the
		// objective in place.
		World.Work (scene, 0.3f);
		Assert.True (scene.mechanic.taskUnderdoneDialog.activeSelf);
		Assert.Equal (1, scene.manager.Objectives);
		Assert.False (scene.mechanic.truckLights [0].activeSelf);

		// The dialog is hidden between tries so the second assertion sees a fresh show.
		scene.mechanic.taskUnderdoneDialog.SetActive (false);
		World.Work (scene, 0.9f);
		Assert.True (scene.mechanic.taskUnderdoneDialog.activeSelf);
		Assert.Equal (1, scene.manager.Objectives);
	}

	[Fact]
	public void PaintTaskColoursTheBikeWithThePickedPaint ()
	{
		World.FreshInstall ();
		GameScene scene = World.Game (9);
		Engine.Frame ();
		scene.mechanic.SelectTool (1);
		// Paint 2 maps to col[1]. After 2 s every material of the first bike must carry that
		// colour.
		scene.manager.paint = 2;
		scene.mechanic.TaskComplete ();
		Engine.Run (2);
		Assert.All (scene.bikes [0].materials, m => Assert.Equal (scene.mechanic.col [1], m.color));
	}

	/// <summary>
	/// Builds a game at the given level with eleven hidden buttons and two shown objects, then runs
	/// one frame so the toggle can set them.
	/// </summary>
	static ActionButtonToggle Toggle (int level)
	{
		ActionButtonToggle toggle = null;
		World.Game (level, s => {
			toggle = Scenes.Make ("Action button toggle").AddComponent<ActionButtonToggle> ();
			toggle.buttons = new GameObject[11];
			for (int i = 0; i < toggle.buttons.Length; i++) {
				toggle.buttons [i] = Scenes.Hidden ("Button " + i);
			}
			toggle.toBeDisabled = new[] { Scenes.Make ("First"), Scenes.Make ("Second") };
		});
		Engine.Frame ();
		return toggle;
	}

	[Fact]
	public void ActionButtonsAreSetPerLevel ()
	{
		World.FreshInstall ();
		// Level 5 shows buttons 8 and 9 and hides both objects. Level 8 shows button 7 and hides
		// only the first object. Level 10 shows buttons 5 and 10 and hides the second.
		ActionButtonToggle toggle = Toggle (5);
		Assert.True (toggle.buttons [8].activeSelf && toggle.buttons [9].activeSelf);
		Assert.False (toggle.toBeDisabled [0].activeSelf || toggle.toBeDisabled [1].activeSelf);

		toggle = Toggle (8);
		Assert.True (toggle.buttons [7].activeSelf);
		Assert.False (toggle.toBeDisabled [0].activeSelf);
		Assert.True (toggle.toBeDisabled [1].activeSelf);

		toggle = Toggle (10);
		Assert.True (toggle.buttons [5].activeSelf && toggle.buttons [10].activeSelf);
		Assert.False (toggle.toBeDisabled [1].activeSelf);
	}
}
