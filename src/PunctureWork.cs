/*
 * Drives one puncture spot in a tire mini-game. Moving the spot into Water-tagged triggers shows
 * bubbles and makes the parent button pressable; ApplyPuncture then marks the spot and FixPuncture
 * patches it, each once per enable. Progress is kept in the shared
 * GameManager.Instance.punctureWork counter, which OnEnable zeroes. When the counter reaches 3,
 * the tub and water are swapped for the pin; when it reaches 6, level objectives are settled and
 * the pressure gauge appears. Increase then runs a timed count that must stop at exactly 30.
 */
using UnityEngine.UI;
using UnityEngine;

public class PunctureWork : MonoBehaviour
{
	public GameObject bubbles;
	public GameObject tub;
	public GameObject[] water;
	public GameObject pin;
	public GameObject self;
	bool onceFix = true;
	bool onceApply = true;
	public AudioSource bubblesSound;
	int counterLev;
	[System.NonSerialized]
	public bool rotate;
	public AudioSource punctureFixed;
	public GameObject pressureGauge;
	public Transform pinPos;
	public Text txt;
	bool increasing;
	public GameObject workDialog;
	public Text workTxt;
	public Image[] tire;
	/// <summary>
	/// Counts down from 30 while counter counts up, so Timer cross-fades the two tire images.
	/// </summary>
	float counterReverse = 30;

	/// <summary>
	/// Restores the starting state on every enable, including zeroing the shared punctureWork
	/// counter, so re-enabling restarts the whole sequence.
	/// </summary>
	void OnEnable ()
	{
		counter = 0;
		counterReverse = 30;
		txt.text = "0";
		pin.transform.position = new Vector3 (549, 87, 0);
		print ("sdffds");
		onceFix = true;
		onceApply = true;
		GameManager.Instance.punctureWork = 0;
		tub.SetActive (true);
		for (int i = 0; i < water.Length; i++) {
			water [i].SetActive (true);
		}
		GetComponent<BoxCollider> ().isTrigger = true;
		transform.GetComponentInParent<Button> ().enabled = true;
		print ("sdfdsf");
		GetComponent<Image> ().color = new Color (255, 255, 255, 0);
		pressureGauge.SetActive (false);
		tire [0].color = new Color (255, 255, 255, 0);
		tire [1].color = new Color (255, 255, 255, 255);
		GetComponent<Image> ().enabled = true;
		GetComponent<BoxCollider> ().enabled = true;
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.CompareTag ("Water")) {
			if (!bubblesSound.isPlaying) {
				bubblesSound.Play ();
			}
			print ("StartBubbles Here & activate script for tap");
			bubbles.SetActive (true);
			// The button can only be pressed while the spot is inside water; OnTriggerExit makes
			// it non-interactable again.
			transform.GetComponentInParent<Button> ().interactable = true;
		}
	}

	void OnTriggerExit (Collider col)
	{
		if (col.CompareTag ("Water")) {
			bubblesSound.Stop ();
			bubbles.SetActive (false);
			transform.GetComponentInParent<Button> ().interactable = false;
		}
	}

	public void FixPuncture ()
	{
		if (onceFix) {
			onceFix = false;
			punctureFixed.Play ();
			GetComponent<Image> ().enabled = false;
			GetComponent<BoxCollider> ().enabled = false;

			GameManager.Instance.punctureWork++;
			if (GameManager.Instance.punctureWork == 6) {
				
				print ("Game is complete here");
				// counterLev is per instance. Its first completion removes one objective, and any
				// later completion on this instance clears all objectives before LevelCheck.
				if (counterLev == 0) {
					counterLev++;
					GameManager.Instance.Objectives--;
					GameManager.Instance.LevelCheck ();
				} else {
					GameManager.Instance.Objectives = 0;
					GameManager.Instance.LevelCheck ();
				}
				pin.SetActive (false);
				pressureGauge.SetActive (true);
			}
		}
	}

	public void ApplyPuncture ()
	{
		if (onceApply) {
			onceApply = false;
			GameManager.Instance.punctureWork++;
			// Once applied, the spot stops being a trigger and its parent button is disabled until
			// the next OnEnable.
			GetComponent<BoxCollider> ().isTrigger = false;
			transform.GetComponentInParent<Button> ().enabled = false;
			if (GameManager.Instance.punctureWork == 3) {
				tub.SetActive (false);
				pin.SetActive (true);
				for (int i = 0; i < water.Length; i++) {
					water [i].SetActive (false);
				}
			}
			GetComponent<Image> ().color = new Color (255, 255, 255, 255);
			bubbles.SetActive (false);
			bubblesSound.Stop ();
		}
	}

	public void Increase (bool inc)
	{
		if (inc) {
			counter = 0;
			counterReverse = 30;
			// Timer runs at once and then every 0.2 s, so counter reaches 30 on the 30th tick at
			// 5.8 s and 31 at 6.0 s.
			InvokeRepeating ("Timer", 0f, 0.2f);
		} else {
			// With no method name, CancelInvoke stops every Invoke on this component.
			CancelInvoke ();
			// Only an exact 30 succeeds, which leaves a 0.2 s release window. Any other count
			// resets the tire images and text and shows a retry message.
			if (counter != 30) {
				tire [0].color = new Color (255, 255, 255, 0);
				tire [1].color = new Color (255, 255, 255, 255);
				txt.text = "0";
				workTxt.text = "You didn't filled the appropriate pressure. Try again.";
				workDialog.SetActive (true);
			} else {
				self.SetActive (false);
				GameObject.FindGameObjectWithTag ("Player").GetComponent<MechanicController> ().TaskComplete ();
			}
			counter = 0;
		}
	}

	/// <summary>
	/// Tick count shared by Increase and Timer; reset to 0 whenever a count starts or ends.
	/// </summary>
	float counter;

	void Timer ()
	{
		tire [0].color = new Color (255, 255, 255, counter / 30);
		tire [1].color = new Color (2555, 255, 255, counterReverse / 30);
		counterReverse--;
		counter++;
		txt.text = counter.ToString ();
	}
}
