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
}
[System.Serializable]
public class SFX_Objects {
	public GameObject Background_SFX;               //Level background sound objects.
	public AudioSource FXAudioSource;               //User FX Source obhects
	public AudioClip LevelCompleteSFX;              //User's Level Complete FX Sound
	public AudioClip LevelFailedSFX;                //User's Level Failed FX Sound
	public GameObject CoundDownSFX;                 //Level Timer count down and clock ticking FX
}
