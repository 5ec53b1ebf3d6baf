/*
 * Drags this object under the mouse, holding its Rigidbody2D kinematic while held and flagging
 * touch state on GameManager.
 */
using UnityEngine;

public class Movement : MonoBehaviour {
	public bool drag;
	private Rigidbody2D myRigidbody;
	private bool wasKinematic;
	private Vector2 onPosUp;
	void Start () {
		myRigidbody = GetComponent<Rigidbody2D> ();
		// Captured at start so that releasing restores the original setting rather than always
		// turning kinematic off.
		wasKinematic = myRigidbody.isKinematic;
		onPosUp = gameObject.transform.position;
	}

	// Update is called once per frame
	void Update () {
		if (drag) {
			DragFunction ();
		}
	}
	void OnMouseDown(){
		GameManager.Instance.isTouchUp = false;
		drag = true;
		myRigidbody.isKinematic = true;
	}
	void OnMouseUp(){
		// Snaps back to the start position unless the first child is tagged connected; the object
		// needs at least one child.
		if (gameObject.transform.GetChild (0).gameObject.tag != "connected") {
			gameObject.transform.position = onPosUp;
		}
		if (drag == true) {
			myRigidbody.isKinematic = wasKinematic;
		}
		drag = false;
		GameManager.Instance.isTouchUp = true;
	}
	void DragFunction(){
		float DistanceFromCamera = Camera.main.WorldToScreenPoint (gameObject.transform.position).z;
		Vector3 MousePos = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, DistanceFromCamera));
		transform.position = MousePos;
	}

}
