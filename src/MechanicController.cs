using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MechanicController : MonoBehaviour {

	private float x;
	private float y;
	[HideInInspector]
	public bool joystickEnabled;
	public GameObject playerControls;
	private LevelController lController;
	public Image progressBar;
	[System.NonSerialized]
	public bool isProgressing;
	public Animator anim;
	public GameObject actionButtonHoler;
	public GameObject[] actionButton;
	private HeroCtrl heroCtrl;
	public GameObject toolMarker;
	private	bool once;
	public Texture[] truckTexturePainted;
	public Animator shutter;
	public Texture[] vinylTexture;
	[System.Serializable]
	public class GameObj{
		public GameObject[] dialog;
	}
	public GameObj[] choreInstruction;
	private int choreCounter;
	public GameObject playerVinyl;
	[System.NonSerialized]
	public bool buttonUp;
	public GameObject taskUnderdoneDialog;
	public GameObject batteryDialog;
	public AudioSource batterSound;
	public AudioSource vinylSound;
	public GameObject[] truckLights;
	public Texture[] silencerTexture;
	public Texture[] bumperTexture;
	public GameObject indicator;
	public Texture[] roughPaint;
	public MeshRenderer[] bike;
	public Texture[] bikeVinyl;
	public GameObject[] fixedTyre,puncturedTire;
	public Texture bike3Paint;
	private bool drillCharge = true;
	private bool  oncePressure = true;
	private bool oncePuncture = true;

	public Color[] col;
	public BoxCollider bike4;
	public AudioSource[] sounds;
	public AudioSource kickStart;
	public AudioSource bikeOn;

	public GameObject toolSelectionHolder;

	public Transform toolSpawn;
	public GameObject speedToggleButton,vinylSelectionDialog;
	public GameObject[] inPlayerTool;
	public GameObject paintSelectionDialog;

	// Use this for initialization
	void Start () {
		buttonUp=false;
		choreCounter=0;
		once=false;

		heroCtrl = GetComponent<HeroCtrl> ();
		lController = GameObject.FindGameObjectWithTag ("LevelController").GetComponent <LevelController>();
		playerControls = GameObject.FindGameObjectWithTag("PlayerControls") ;
		joystickEnabled = true;



	}
	public void OnButtonUp(){
		buttonUp = true;
	}
	// Update is called once per frame
	void Update () {
		if(isProgressing){
			if (progressBar.fillAmount < 1.0f && progressBar.IsActive()) {
				progressBar.fillAmount += 0.003f;
			}
			if (progressBar.fillAmount >= 0.61f && progressBar.fillAmount <= 0.8f && buttonUp) {
				TaskComplete ();
			}
			if (progressBar.fillAmount >= 1.0f) {
				Working (false);
			}
		}
	}

	public void TaskComplete(){
		if (GameManager.Instance.batteryCharged) {
			batteryDialog.SetActive (false);
			batterSound.Stop ();
		}
		vinylSound.Stop ();
		buttonUp = false;
		progressBar.fillAmount = 0.0f;
		playerVinyl.SetActive (false);
		choreCounter++;
		once = false;
		isProgressing = false;
		StartCoroutine (StartShutter ());
		GameManager.Instance.nextMarker = true;
		GameManager.Instance.Objectives--;
		playerControls.transform.localScale = new Vector2 (1f, 1f);

		actionButtonHoler.SetActive (false);
		heroCtrl.joystickEnabled = true;
		lController.ShowNextInstruction ();
		for (int i = 0; i < actionButton.Length; i++) {
			actionButton[i].SetActive (false);
		}
		#if UNITY_EDITOR
		print("Tasked Completeeeeeeeeeeedddddd");
		#endif
	}


	private IEnumerator StartShutter(){
		shutter.SetBool ("shutter", true);
		StartCoroutine(DelayAnimation (0.1f));
		yield return new WaitForSeconds (1.5f);
		GameManager.Instance.LevelCheck ();
		switch (GameManager.Instance.currentTool) {
		case 1:
			if (GameManager.Instance.CurrentLevel == 4) {
				lController.ActivateNextMarker ();
				toolMarker.SetActive (false);
			} 
			else if (GameManager.Instance.CurrentLevel == 9) {
				Material[] material = bike [GameManager.Instance.bike - 1].materials;
				for (int i = 0; i < material.Length; i++) {
					material [i].color = col [GameManager.Instance.paint - 1];
				}
				print ("change material color heeeeerrrreeeeeeeeeeeeeeeee");
			}

			print ("condition of level and obj for paint/spray");
			break;
		case 2:
			if (GameManager.Instance.CurrentLevel == 2 && drillCharge) {
				drillCharge = false;
				lController.ActivateNextMarker ();
			} else {
				indicator.SetActive (true);

			}
			break;
		case 3:
			if (GameManager.Instance.CurrentLevel == 1) {
				truckLights [0].SetActive (true);
			}

			if (GameManager.Instance.CurrentLevel == 8) {
				truckLights [1].SetActive (true);
			}
			if (GameManager.Instance.CurrentLevel == 6) {
				print ("screw tightened");
			}
			break;
		case 4:
			switch (GameManager.Instance.CurrentLevel) {
				case 4:
				bike [0].materials [0].mainTexture = bikeVinyl [0];
				bike [0].materials [1].mainTexture = bikeVinyl [0];
				break;
				case 8:
				bike [1].material.mainTexture = bikeVinyl [1];
				break;
				case 9:
				bike [2].material.mainTexture = bikeVinyl [1];
				break;
			}
			break;
		case 5:
			break;
		case 6:
			print ("Oileddddddd");
			break;
		case 7:
			if (GameManager.Instance.CurrentLevel == 5 && oncePuncture) {
				oncePuncture = false;
				lController.ActivateNextMarker ();
				toolMarker.SetActive (false);
			} else {
				toolMarker.SetActive (true);
			}	
			if (fixedTyre [0].activeSelf) {
				fixedTyre [1].SetActive (true);
				puncturedTire [1].SetActive (false);
			} else {
				fixedTyre [0].SetActive (true);
				puncturedTire [0].SetActive (false);
			}
			print ("Punctured fixed");
			break;
		case 8:
			if (GameManager.Instance.CurrentLevel == 5 && oncePressure) {
				oncePressure = false;
				lController.ActivateNextMarker ();
				toolMarker.SetActive (false);
			} else {
				toolMarker.SetActive (true);
			}	
			break;
		case 9:
			puncturedTire [2].SetActive (false);
			fixedTyre [2].SetActive (true);
			print("AlignmentFixed");
			break;
		default:
			print ("Default");
			bike4.enabled = true;
			break;
		}

		shutter.SetBool ("shutter", false);

	}

	public void StopAnimation(){
		StartCoroutine(DelayAnimation(0.1f));
	}

	private IEnumerator DelayAnimation(float sec){
		anim.SetBool ("TaskComplete", true);
		yield return new WaitForSeconds (sec);
		anim.SetBool ("TaskComplete", false);
		for (int i = 0; i < sounds.Length; i++) {
			sounds [i].Stop ();
		}
		if (GameManager.Instance.currentTool == 0 && !GameManager.Instance.kickAutoOnce && progressBar.fillAmount == 1) {
			kickStart.Play ();
			StartCoroutine (BikeStart ());
		}
	}
	private IEnumerator BikeStart(){
		yield return new WaitForSeconds (2.37f);
		bikeOn.Play ();
	}
	public void Working(bool working){
		if (working) {
			buttonUp = false;
			once = true;
			isProgressing = true;
		} else {
			buttonUp = true;
			if (progressBar.fillAmount < 0.61f || progressBar.fillAmount > 0.8f) {
				progressBar.fillAmount = 0;
				taskUnderdoneDialog.SetActive (true);
				buttonUp = false;
			}
			once = false;
			StartCoroutine (Delay ());
		}
	}

	private IEnumerator Delay(){
		print ("***************************");
		yield return new WaitForSeconds (0.2f);
		isProgressing = false;
		buttonUp = false;
		progressBar.fillAmount = 0;

		if (GameManager.Instance.batteryCharged && batteryDialog.activeSelf) {
			GameObject.FindGameObjectWithTag ("BatteryDialog").GetComponent<BatteryCharging> ().Reset ();
		}
	}
	void OnTriggerEnter(Collider col){
		if (col.CompareTag ("Tools")) {
			if (GameManager.Instance.nextMarker) {
				lController.ActivateNextMarker ();
				GameManager.Instance.nextMarker = false;
			}
			choreInstruction [GameManager.Instance.CurrentLevel - 1].dialog [choreCounter].SetActive (true);
			toolSelectionHolder.SetActive (true);
			SpawnOnToolMarker ();
			speedToggleButton.SetActive (false);
		}
	}

	public void SpawnOnToolMarker(){
		transform.position = toolSpawn.position;
		transform.rotation = toolSpawn.rotation;
	}
	void OnTriggerExit(Collider col){
		if (col.CompareTag ("Tools")) {
			choreInstruction [GameManager.Instance.CurrentLevel - 1].dialog [choreCounter].SetActive (false);

			toolSelectionHolder.SetActive (false);
			speedToggleButton.SetActive (true);
		}
	}

	public void SelectTool(int tool){
		transform.rotation = toolSpawn.rotation;
		GameManager.Instance.currentTool = tool;
		inPlayerTool [tool - 1].SetActive (true);
		for (int i = 0; i < inPlayerTool.Length; i++) {
			if (i != tool - 1) {
				inPlayerTool [i].SetActive (false);
			}
		}
		switch (tool) {
		case 1:
			if (GameManager.Instance.CurrentLevel == 9) {
				paintSelectionDialog.SetActive (true);
			}
			break;
		case 4:
			vinylSelectionDialog.SetActive (true);
			break;
		}
	}

}
