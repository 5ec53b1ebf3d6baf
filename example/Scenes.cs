// The host's scenes, made with the engine stand-in: the menu scene (build index 0) and the game
// scene (build index 1), with their inspector fields set as the scenes hold them. The tests
// build their scenes with these too.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene's scripts and its hidden rate-us dialog, kept so the host and the tests can press
/// its buttons and check what shows.
/// </summary>
public class MenuScene
{
	public ConsentScript consent;
	public RatingDialog rating;
	public GameObject rateUsDialog;
	public PrivacyScript privacy;
	public TapToPlay tapToPlay;
}

/// <summary>
/// Handles on the game scene's objects, filled by Scenes.Game. Station reads several of them, so
/// they must be set before it is called.
/// </summary>
public class GameScene
{
	public GameManager manager;
	public LevelController levelController;
	public GameObject player, playerControls, rack, toolMarker, actionButtonHolder, progressParent;
	public MechanicController mechanic;
	public HeroCtrl hero;
	public Image progressBar;
	/// <summary>
	/// Scenes.Game fills every slot with a hidden object, so these sizes fix how many action
	/// buttons (13) and tools (11) the scene has.
	/// </summary>
	public GameObject[] actionButtons = new GameObject[13];
	public GameObject[] tools = new GameObject[11];
	public GameObject messageDialog, paintingDialog, tailLightDialog, batteryDialog, vinylDialog, punctureDialog;
	public Text messageText;
	/// <summary>
	/// Station reads the colliders of bikes 0 and 2, so there must be at least three bikes, each
	/// with a BoxCollider.
	/// </summary>
	public MeshRenderer[] bikes = new MeshRenderer[3];
	public PerformAction station;

	/// <summary>
	/// A station of that tag (its job), with a child named Marker, wired to the scene's UI.
	/// </summary>
	public PerformAction Station (string tag)
	{
		// The current field values are copied into the new station, so a field still null at the
		// call stays null there; Scenes.Game calls this only after the UI and bikes exist. A tag
		// of Lights gives an object named Lights station with that tag.
		GameObject o = Scenes.Make (tag + " station", null, tag);
		o.AddComponent<BoxCollider> ().isTrigger = true;
		// The marker starts hidden; LevelController shows it when it is the level's current
		// marker.
		Scenes.Make ("Marker", o).SetActive (false);
		PerformAction action = o.AddComponent<PerformAction> ();
		action.playerControls = playerControls;
		action.spawnPoint = Scenes.Make ("Station spawn point", o).transform;
		action.actionToolButton = actionButtons;
		action.actionToolHolder = actionButtonHolder;
		action.dialogTxt = messageText;
		action.dialog = messageDialog;
		action.toolsMarker = toolMarker;
		action.level4BikeCollider = bikes [0].GetComponent<BoxCollider> ();
		action.level10BikeCollider = bikes [2].GetComponent<BoxCollider> ();
		action.paintingDialog = paintingDialog;
		action.tailLightDialog = tailLightDialog;
		action.batteryDialog = batteryDialog;
		action.vinylDialog = vinylDialog;
		action.punctureDialog = punctureDialog;
		action.puncture = o.AddComponent<AudioSource> ();
		action.pressure = o.AddComponent<AudioSource> ();
		action.progressBar = progressBar;
		action.progressParent = progressParent;
		return action;
	}
}

public static class Scenes
{
	public static GameObject Make (string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject (name);
		o.tag = tag;
		o.transform.parent = parent == null ? null : parent.transform;
		return o;
	}

	/// <summary>
	/// An object that starts hidden, as the scene's dialogs do.
	/// </summary>
	public static GameObject Hidden (string name, GameObject parent = null)
	{
		GameObject o = Make (name, parent);
		// Engine.Load wakes scripts only on objects active in the hierarchy, so scripts on or
		// under a hidden object wait until it is shown.
		o.SetActive (false);
		return o;
	}

	/// <summary>
	/// The new object is active, so a Text under a hidden dialog is found by GetComponentInChildren
	/// only once that dialog shows.
	/// </summary>
	public static T Ui<T> (string name, GameObject parent = null) where T : Component
	{
		return Make (name, parent).AddComponent<T> ();
	}

	public static MenuScene Menu ()
	{
		MenuScene menu = new MenuScene ();
		// The consent object stays active, and its first child is the dialog that Program reads by
		// index.
		GameObject consent = Make ("Consent");
		Hidden ("Consent dialog", consent);
		menu.consent = consent.AddComponent<ConsentScript> ();
		menu.consent.TermConditionsLink = "https://www.gamestudio.example/terms.html";
		menu.rateUsDialog = Hidden ("Rate us dialog");
		menu.rating = Make ("Rating").AddComponent<RatingDialog> ();
		menu.rating.RateUsDilog = menu.rateUsDialog;
		menu.privacy = Make ("Privacy button").AddComponent<PrivacyScript> ();
		menu.tapToPlay = Make ("Tap to play").AddComponent<TapToPlay> ();
		return menu;
	}

	/// <summary>
	/// The game scene with that many levels, one objective each on bike 1; level 1's only
	/// station is the lights job.
	/// </summary>
	public static GameScene Game (int levelCount)
	{
		GameScene s = new GameScene ();
		Make ("Main camera", null, "MainCamera").AddComponent<Camera> ().transform.position = new Vector3 (0, 0, -10);
		GameObject canvas = Make ("Canvas");
		s.messageDialog = Hidden ("Message dialog", canvas);
		s.messageText = Ui<Text> ("Message", s.messageDialog);
		s.paintingDialog = Hidden ("Painting dialog", canvas);
		s.tailLightDialog = Hidden ("Tail light dialog", canvas);
		s.batteryDialog = Hidden ("Battery dialog", canvas);
		s.vinylDialog = Hidden ("Vinyl dialog", canvas);
		s.punctureDialog = Hidden ("Puncture dialog", canvas);
		s.playerControls = Make ("Player controls", canvas, "PlayerControls");
		s.actionButtonHolder = Hidden ("Action buttons", canvas);
		for (int i = 0; i < s.actionButtons.Length; i++) {
			s.actionButtons [i] = Hidden ("Action button " + i, s.actionButtonHolder);
		}
		s.progressParent = Hidden ("Progress", canvas);
		s.progressBar = Ui<Image> ("Progress bar", s.progressParent);
		// The bar starts empty; Program holds the action until it reads 0.7.
		s.progressBar.fillAmount = 0;
		for (int i = 0; i < s.bikes.Length; i++) {
			s.bikes [i] = Make ("Bike " + (i + 1)).AddComponent<MeshRenderer> ();
			// Each bike gets two materials in place of the one a MeshRenderer starts with.
			s.bikes [i].materials = new Material[] { new Material (), new Material () };
			s.bikes [i].gameObject.AddComponent<BoxCollider> ();
		}

		GameObject manager = Make ("Game manager");
		// Dialogues and SFX are filled in place below, so they must already be objects when
		// AddComponent returns.
		s.manager = manager.AddComponent<GameManager> ();
		Game_Dialogues d = s.manager.Dialogues;
		d.LevelComplete = Hidden ("Level complete dialog", canvas);
		d.FinalComplete = Hidden ("Final complete dialog", canvas);
		d.LevelFailed = Hidden ("Level failed dialog", canvas);
		d.Instruction_Panel = Hidden ("Instruction panel", canvas);
		d.InstructionText = Ui<Text> ("Instruction", d.Instruction_Panel);
		d.Timer = Hidden ("Timer", canvas);
		d.Timer_txt = Ui<Text> ("Timer text", d.Timer);
		SFX_Objects sfx = s.manager.SFX;
		sfx.Background_SFX = Hidden ("Background music", manager);
		sfx.CoundDownSFX = Hidden ("Clock ticking", manager);
		sfx.FXAudioSource = manager.AddComponent<AudioSource> ();
		sfx.LevelCompleteSFX = new AudioClip ();
		sfx.LevelFailedSFX = new AudioClip ();

		s.rack = Make ("Tool rack", null, "Tools");
		s.toolMarker = Make ("Tool marker", s.rack);
		s.rack.AddComponent<BoxCollider> ().isTrigger = true;
		// The rack at x 4 and the station below at (4, 0, 6) put six units of z between them,
		// which Walk crosses along z only.
		s.rack.transform.position = new Vector3 (4, 0, 0);
		s.station = s.Station ("Lights");
		s.station.transform.position = new Vector3 (4, 0, 6);
		// Both arrays have one entry per level, with level n at index n - 1, which is how
		// LevelController reads its guides.
		s.manager.Levels = new Level_Data[levelCount];
		s.levelController = Make ("Level controller", null, "LevelController").AddComponent<LevelController> ();
		s.levelController.levels = new LevelGuide[levelCount];
		for (int i = 0; i < levelCount; i++) {
			s.manager.Levels [i] = new Level_Data {
				LevelObject = Hidden ("Level " + (i + 1)),
				SpawnPoint = Make ("Spawn point " + (i + 1)).transform,
				Objective = 1,
				Instruction = "Fix the bike's lights.",
				Bike = 1
			};
			// Every level shares the one station's marker and a single instruction.
			s.levelController.levels [i] = new LevelGuide {
				markers = new GameObject[] { s.station.transform.Find ("Marker").gameObject },
				instructions = new string[] { "Well done!" }
			};
		}

		s.player = Make ("Player", null, "Player");
		s.player.AddComponent<BoxCollider> ();
		s.hero = s.player.AddComponent<HeroCtrl> ();
		MechanicController m = s.mechanic = s.player.AddComponent<MechanicController> ();
		m.anim = s.player.AddComponent<Animator> ();
		m.progressBar = s.progressBar;
		m.actionButtonHoler = s.actionButtonHolder;
		m.actionButton = s.actionButtons;
		m.toolMarker = s.toolMarker;
		m.shutter = Make ("Shutter").AddComponent<Animator> ();
		// One entry per level, each with two hidden dialogs; Program watches the first dialog of
		// level 1's entry.
		m.choreInstruction = new MechanicController.GameObj[levelCount];
		for (int i = 0; i < levelCount; i++) {
			m.choreInstruction [i] = new MechanicController.GameObj {
				dialog = new GameObject[] { Hidden ("Chore " + (i + 1), canvas), Hidden ("Next chore " + (i + 1), canvas) }
			};
		}
		m.playerVinyl = Hidden ("Player vinyl", s.player);
		m.taskUnderdoneDialog = Hidden ("Task underdone dialog", canvas);
		m.batteryDialog = s.batteryDialog;
		m.batterSound = manager.AddComponent<AudioSource> ();
		m.vinylSound = manager.AddComponent<AudioSource> ();
		// Two hidden lights; Program prints whether the first has come on once the task is done.
		m.truckLights = new GameObject[] { Hidden ("Lights 1"), Hidden ("Lights 2") };
		m.indicator = Hidden ("Indicator");
		m.bike = s.bikes;
		m.bikeVinyl = new Texture[] { new Texture (), new Texture () };
		// Three of each, as many as there are bikes: the fixed tyres start hidden and the
		// punctured ones shown.
		m.fixedTyre = new GameObject[] { Hidden ("Fixed tyre 1"), Hidden ("Fixed tyre 2"), Hidden ("Fixed tyre 3") };
		m.puncturedTire = new GameObject[] { Make ("Punctured tyre 1"), Make ("Punctured tyre 2"), Make ("Punctured tyre 3") };
		m.col = new Color[] { Color.white, new Color (1, 0, 0), new Color (0, 0, 1) };
		// This is the same collider the station gets as level4BikeCollider.
		m.bike4 = s.bikes [0].GetComponent<BoxCollider> ();
		m.kickStart = manager.AddComponent<AudioSource> ();
		m.bikeOn = manager.AddComponent<AudioSource> ();
		m.toolSelectionHolder = Hidden ("Tool selection", canvas);
		m.toolSpawn = Make ("Tool spawn").transform;
		m.speedToggleButton = Make ("Speed toggle", canvas);
		m.vinylSelectionDialog = Hidden ("Vinyl selection dialog", canvas);
		m.paintSelectionDialog = Hidden ("Paint selection dialog", canvas);
		for (int i = 0; i < s.tools.Length; i++) {
			// The tools hang under the player, all hidden, one per slot of tools.
			s.tools [i] = Hidden ("Tool " + (i + 1), s.player);
		}
		m.inPlayerTool = s.tools;
		return s;
	}
}
