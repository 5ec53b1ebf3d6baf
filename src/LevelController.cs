using UnityEngine;

/// <summary>
/// One level's station markers in the order it visits them, and its step instructions in order.
/// </summary>
[System.Serializable]
public class LevelGuide {
	public GameObject[] markers;
	[Multiline]
	public string[] instructions;
}

public class LevelController : MonoBehaviour {

	public LevelGuide[] levels;         //Indexed by GameManager's CurrentLevel - 1.
	private int marker;
	private int instruction;

	void Start () {
		ShowMarker ();
	}

	/// <summary>
	/// Shows the level's next marker; the one before was hidden when the player reached its station.
	/// </summary>
	public void ActivateNextMarker () {
		marker++;
		ShowMarker ();
	}

	public void ShowNextInstruction () {
		LevelGuide guide = levels [GameManager.Instance.CurrentLevel - 1];
		if (instruction < guide.instructions.Length) {
			GameManager.Instance.Dialogues.InstructionText.text = guide.instructions [instruction++];
			GameManager.Instance.Dialogues.Instruction_Panel.SetActive (true);
		}
	}

	private void ShowMarker () {
		LevelGuide guide = levels [GameManager.Instance.CurrentLevel - 1];
		if (marker < guide.markers.Length) {
			guide.markers [marker].SetActive (true);
		}
	}
}
