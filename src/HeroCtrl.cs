using UnityEngine;

public class HeroCtrl : MonoBehaviour {

	[HideInInspector]
	public bool joystickEnabled = true;
	public float speed = 5f;

	// Walks the player over the ground plane by the joystick, unless a station holds it.
	void Update () {
		if (joystickEnabled) {
			transform.position += new Vector3 (Input.GetAxis ("Horizontal"), 0, Input.GetAxis ("Vertical")) * speed * Time.deltaTime;
		}
	}
}
