/*
 * SpriteCollection groups one set of ImageFadeOut images, one collection per bike. dragHandler
 * moves its object with the mouse and acts by GameObject name. A Brush drives the bike's paint
 * fade-out and a Hand drives the chosen vinyl's fade-in, each with its sound. Lever2, released
 * while touching a Power trigger, starts BatteryCharging; any other object released over targetPos
 * snaps onto it and counts toward GameManager.Instance.backLightTask.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class SpriteCollection
{
	public ImageFadeOut[] fadeOut; 
}

[RequireComponent (typeof(BoxCollider))]
public class dragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	/// <summary>
	/// World position captured in Start and restored by ResetPosition; startPosition, by contrast,
	/// is recorded again on every drag.
	/// </summary>
	private Vector3 beginPos;
	/// <summary>
	/// True while the object touches no Power trigger; a released Lever2 in this state returns to
	/// where its drag began.
	/// </summary>
	public bool resetPosition = false;
	Vector3 startPosition;
	Transform startParent;
	public Transform targetPos;
	public SpriteCollection[] spr;
	public AudioSource audioTailLight;
	public AudioSource paintSound;
	public AudioSource vinylSound;
	public GameObject paintAnim;
	bool snap;
	public GameObject lightDialog;
	public ImageFadeOut[] fadeOut;
	public GameObject Dialog;
	public Text dialogTxt;
	public SwipeHandler[] sHandler;

	public void ResetPosition ()
	{
		print (beginPos);
		gameObject.GetComponent<RectTransform> ().position = beginPos;
		resetPosition = true;
	}

	void Start ()
	{
		beginPos = transform.position;
		print (beginPos);
	}

	void OnTriggerEnter (Collider col)
	{
		print (col.name);
		if (col.CompareTag ("Power")) {
			resetPosition = false;
		}
	}

	void OnTriggerExit (Collider col)
	{
		print (col.name);
		if (col.CompareTag ("Power")) {
			resetPosition = true;
		}
	}

	/// <summary>
	/// Snap acts only after OnEndDrag sets snap, so a part is placed when it is released over
	/// targetPos, not when it passes over it during a drag.
	/// </summary>
	void OnTriggerStay (Collider col)
	{
		if (col.transform == targetPos) {
			Snap ();
		}
	}

	public void OnBeginDrag (PointerEventData eventData)
	{
		snap = false;
		startPosition.x = transform.position.x;
		startPosition.y = transform.position.y;
		startParent = transform.parent;
		gameObject.transform.SetAsLastSibling ();
		gameObject.GetComponent<Image> ().SetNativeSize ();
	}

	public void OnDrag (PointerEventData eventData)
	{
		if (gameObject.name == "Brush") {
			if (!paintSound.isPlaying) {
				paintSound.Play ();
			}
			paintAnim.SetActive (true);
			fadeOut [GameManager.Instance.bike-1].FadeOut (true);

		} else if (gameObject.name == "Hand") {
			if(!vinylSound.isPlaying){
				vinylSound.Play ();
			}
			// bike and vinyl are 1-based; for example, bike 2 with vinyl 3 drives
			// spr[1].fadeOut[2].
			spr [GameManager.Instance.bike-1].fadeOut [GameManager.Instance.vinyl-1].Fadein (true);
		}
		gameObject.GetComponent<RectTransform> ().position = Input.mousePosition;
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		snap = true;
		if (gameObject.name == "Brush") {
			paintAnim.SetActive (false);
			paintSound.Stop ();
			fadeOut [GameManager.Instance.bike-1].FadeOut (false);
		} else if (gameObject.name == "Hand") {
			vinylSound.Stop ();
			spr [GameManager.Instance.bike-1].fadeOut [GameManager.Instance.vinyl-1].Fadein (false);
		}
		// When Lever2 is released on Power, it marks the player as working, starts charging on the
		// parent BatteryCharging and turns off its own collider.
		if (resetPosition && gameObject.name == "Lever2") {
			gameObject.GetComponent<RectTransform> ().position = startPosition;
		} else if (!resetPosition && gameObject.name == "Lever2") {
			GameObject.FindGameObjectWithTag ("Player").GetComponent<MechanicController>().Working(true);
			GetComponentInParent<BatteryCharging> ().ChargingStart ();
			GetComponent<BoxCollider> ().enabled = false;
		}
	}

	void Snap ()
	{
		if (snap) {
			print ("snapping");
			if (!audioTailLight.isPlaying) {
				audioTailLight.Play ();
			}
			// Each snapped part adds one. The fifth part shows the screw prompt and enables
			// sHandler, whose swipes carry the count on to 7.
			GameManager.Instance.backLightTask++;
			if (GameManager.Instance.backLightTask >= 5) {
				dialogTxt.text = "Good! Now swipe on the screws to tighten them";
				Dialog.SetActive (true);
				for (int i = 0; i < sHandler.Length; i++) {
					sHandler [i].enabled = true;
				}
				print ("show some instruciton for next  task");
			}
			gameObject.tag = "collided";
			GetComponent<dragHandler> ().enabled = false;
			// Clearing snap is what prevents repeat counting, because Unity still sends trigger
			// messages to a disabled component.
			snap = false;
			gameObject.transform.position = targetPos.position;
			gameObject.transform.rotation = targetPos.rotation;
		}
	}
}
