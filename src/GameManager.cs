using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class Game_Dialogues {
	/// <summary>
	/// Inspector-set references to the UI panels a level shows.
	/// </summary>
	public GameObject LevelComplete;                //Dialogue box for level completed
	public GameObject FinalComplete;                //Dialogue box after completion of all levels
	public GameObject LevelFailed;                  //Dialogue box for level failed
	public GameObject GameExit;                     //Dialogue box for exit handling
	public GameObject Instruction_Panel;            //Dialogue box for information panel
	public GameObject LoadingScreen;                //Dialogue box for loading screen
	public GameObject Timer;                        //Text object for ingame user level timer
	public Text Timer_txt;                          //Dialogue box for ingame user level timer
	public Text InstructionText;                    //Text object for level user instructions
}

[System.Serializable]
public class Level_Data {
	public GameObject LevelObject;                  //Object holding all ingame required objects for levelplay.
	public Transform SpawnPoint;                    //Level character's initial location.
	/// <summary>
	/// Count of objectives the player must finish to complete the level.
	/// </summary>
	public int Objective;                           //Number of user's main objective to complete.
	[Tooltip("Level Time will not be considered if this field is unchecked.")]
	public bool isTimeBased;                        //If some levels requires players to complete level in a specific time.
	/// <summary>
	/// Ignored unless isTimeBased is set.
	/// </summary>
	public float LevelTime;                         //Actual level time for users to complete timed based levels.
	[Multiline]
	public string Instruction;                      //Level specific user's instructions.
	public int Bike;                                //The level's bike, 1-based.
}
[System.Serializable]
public class SFX_Objects {
	public GameObject Background_SFX;               //Level background sound objects.
	public AudioSource FXAudioSource;               //User FX Source obhects
	public AudioClip LevelCompleteSFX;              //User's Level Complete FX Sound
	public AudioClip LevelFailedSFX;                //User's Level Failed FX Sound
	public GameObject CoundDownSFX;                 //Level Timer count down and clock ticking FX
}

public class GameManager : MonoBehaviour {

	public static GameManager Instance;
	[HideInInspector]
	public int CurrentLevel;
	[HideInInspector]
	public int Objectives;
	[HideInInspector]
	public int currentTool;
	[HideInInspector]
	public int bike;
	[HideInInspector]
	public int paint = 1;
	[HideInInspector]
	public int vinyl = 1;
	[HideInInspector]
	public int backLightTask;
	[HideInInspector]
	public int punctureWork;
	[HideInInspector]
	public bool batteryCharged;
	[HideInInspector]
	public bool nextMarker;
	[HideInInspector]
	public bool kickAutoOnce = true;
	[HideInInspector]
	public bool isTouchUp;
	public Game_Dialogues Dialogues;
	public Level_Data[] Levels;
	public SFX_Objects SFX;
	private float timeLeft;
	private bool levelOver;

	void Awake () {
		Instance = this;
		CurrentLevel = Preferences.Instance.Level;
	}

	void Start () {
		Level_Data level = Levels [CurrentLevel - 1];
		level.LevelObject.SetActive (true);
		Transform player = GameObject.FindGameObjectWithTag ("Player").transform;
		player.position = level.SpawnPoint.position;
		player.rotation = level.SpawnPoint.rotation;
		Objectives = level.Objective;
		bike = level.Bike;
		timeLeft = level.LevelTime;
		Dialogues.InstructionText.text = level.Instruction;
		Dialogues.Instruction_Panel.SetActive (true);
		Dialogues.Timer.SetActive (level.isTimeBased);
		SFX.CoundDownSFX.SetActive (level.isTimeBased);
		SFX.Background_SFX.SetActive (true);
	}

	void Update () {
		if (levelOver || !Levels [CurrentLevel - 1].isTimeBased) {
			return;
		}
		timeLeft -= Time.deltaTime;
		Dialogues.Timer_txt.text = System.Math.Ceiling (System.Math.Max (timeLeft, 0)).ToString ();
		if (timeLeft <= 0) {
			EndLevel (Dialogues.LevelFailed, SFX.LevelFailedSFX);
		}
	}

	/// <summary>
	/// Completes the level once no objective is left, and saves the next level to start.
	/// </summary>
	public void LevelCheck () {
		if (Objectives > 0 || levelOver) {
			return;
		}
		if (CurrentLevel < Levels.Length) {
			Preferences.Instance.Level = CurrentLevel + 1;
			EndLevel (Dialogues.LevelComplete, SFX.LevelCompleteSFX);
		} else {
			EndLevel (Dialogues.FinalComplete, SFX.LevelCompleteSFX);
		}
	}

	private void EndLevel (GameObject dialog, AudioClip sfx) {
		levelOver = true;
		SFX.CoundDownSFX.SetActive (false);
		dialog.SetActive (true);
		SFX.FXAudioSource.clip = sfx;
		SFX.FXAudioSource.Play ();
	}
}
