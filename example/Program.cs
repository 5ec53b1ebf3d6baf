// The start: does the engine's part with the engine stand-in. It registers the two scenes, loads
// the menu scene and plays level 1 as a user would, printing what happens.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static MenuScene menu;
	static GameScene game;
	/// <summary>
	/// Maps each watched object to whether it was active at the last Report, so Report prints an
	/// object only when it goes from hidden to shown.
	/// </summary>
	static readonly Dictionary<GameObject, bool> dialogs = new Dictionary<GameObject, bool> ();

	static void Main ()
	{
		// The builders set the static fields while the engine builds each scene, so menu exists
		// once LoadLevel(0) returns, and game only after scene 1 has been loaded.
		Engine.RegisterScene (0, () => menu = Scenes.Menu ());
		Engine.RegisterScene (1, () => game = Scenes.Game (1));
		Application.LoadLevel (0);
		// The consent object's first child is the hidden consent dialog that Scenes.Menu makes.
		Watch (menu.consent.transform.GetChild (0).gameObject, menu.rateUsDialog);
		Run (0.1f);
		if (menu.consent.transform.GetChild (0).gameObject.activeSelf) {
			Console.WriteLine ("Pressing Yes");
			menu.consent.Yes ();
		}
		if (menu.rateUsDialog.activeSelf) {
			Console.WriteLine ("Pressing Later");
			menu.rating.eventHandler ("later");
		}
		Console.WriteLine ("Tap to play");
		menu.tapToPlay.TapToPlay1 ();
		dialogs.Clear ();
		Game_Dialogues d = game.manager.Dialogues;
		Watch (d.Instruction_Panel, d.LevelComplete, d.FinalComplete, d.LevelFailed, game.messageDialog,
			game.mechanic.taskUnderdoneDialog, game.mechanic.toolSelectionHolder, game.mechanic.choreInstruction [0].dialog [0]);
		Run (0.1f);

		Walk (game.rack.transform.position);
		Touch ("OnTriggerEnter", game.rack);
		Console.WriteLine ("Picking tool 3");
		game.mechanic.SelectTool (3);
		Touch ("OnTriggerExit", game.rack);
		Walk (game.station.transform.position);
		Touch ("OnTriggerEnter", game.station.gameObject);
		// There is no limit: frames run until the third action button shows, and the loop never
		// ends if it does not.
		while (!game.actionButtons [2].activeSelf) {
			Run (0.1f);
		}
		Console.WriteLine ("Holding the action button");
		game.mechanic.Working (true);
		// Each Run of 0.02 seconds is one frame with the button held; the loop stops at the first
		// frame with the bar at 70% or more.
		while (game.progressBar.fillAmount < 0.7f) {
			Run (0.02f);
		}
		Console.WriteLine ("Releasing it at " + Math.Round (game.progressBar.fillAmount * 100) + "%");
		game.mechanic.Working (false);
		Run (2);
		Console.WriteLine ("Task complete: lights on " + game.mechanic.truckLights [0].activeSelf + ", objectives left " + game.manager.Objectives);
		Engine.Quit ();
	}

	static void Watch (params GameObject[] objects)
	{
		foreach (GameObject o in objects) {
			dialogs [o] = false;
		}
		Report ();
	}

	/// <summary>
	/// Prints each watched object that has shown since the last look.
	/// </summary>
	static void Report ()
	{
		foreach (GameObject o in new List<GameObject> (dialogs.Keys)) {
			if (o.activeSelf && !dialogs [o]) {
				Text text = o.GetComponentInChildren<Text> ();
				Console.WriteLine ("Shows: " + o.name + (text == null ? "" : ": " + text.text));
			}
			dialogs [o] = o.activeSelf;
		}
	}

	static void Run (float seconds)
	{
		// Runs one frame for each Time.deltaTime of seconds, so Run(Time.deltaTime) is exactly one
		// frame.
		for (float t = 0; t < seconds; t += Time.deltaTime) {
			Engine.Frame ();
			Report ();
		}
	}

	/// <summary>
	/// Walks the player there by the joystick's axes.
	/// </summary>
	static void Walk (Vector3 target)
	{
		Console.WriteLine ("Walking to " + target);
		Transform player = game.player.transform;
		// This is one frame's move at full axis, 5 × 0.02 = 0.1 with the scene's values. The loop
		// stops once the player is within that on both x and z, so it never steps past the target
		// and back. From the rack at (4, 0, 0) to the station at (4, 0, 6) it takes about 60
		// frames.
		float step = game.hero.speed * Time.deltaTime;
		while (Math.Abs (target.x - player.position.x) > step || Math.Abs (target.z - player.position.z) > step) {
			Input.SetAxis ("Horizontal", Math.Abs (target.x - player.position.x) > step ? Math.Sign (target.x - player.position.x) : 0);
			Input.SetAxis ("Vertical", Math.Abs (target.z - player.position.z) > step ? Math.Sign (target.z - player.position.z) : 0);
			Run (Time.deltaTime);
		}
		Input.SetAxis ("Horizontal", 0);
		Input.SetAxis ("Vertical", 0);
	}

	/// <summary>
	/// What the engine's physics sends when the player's collider meets another.
	/// </summary>
	static void Touch (string message, GameObject other)
	{
		// Both sides get the message, as with a real trigger: the player's scripts receive the
		// other object's collider, and the other object's scripts receive the player's.
		game.player.SendMessage (message, other.GetComponent<Collider> ());
		other.SendMessage (message, game.player.GetComponent<Collider> ());
		Report ();
	}
}
