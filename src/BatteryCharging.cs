/*
 * Runs a battery-charging step. ChargingStart is called when the dragged child lever is released
 * on a Power trigger. It plays the charge sound, parks the lever at pos, shows the wire and its
 * animation, and enables the child Button, then enables the child Animator three seconds later.
 * DisconnectCharge reverses each of these and sends the lever back to its start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

[SerializePrivateVariables]
public class BatteryCharging : MonoBehaviour
{
	public AudioSource batteryCharge;
	public GameObject wire;
	public GameObject wireAnimation;
	public Transform pos;
	public BoxCollider box;
	bool reset = true;
	public void ChargingStart()
	{
		if (!batteryCharge.isPlaying) {
			batteryCharge.Play ();
		}
		GetComponentInChildren<dragHandler> ().transform.position = pos.position;
		wire.SetActive (true);
		wireAnimation.SetActive (true);
		GetComponentInChildren<Button> ().enabled = true;
		StartCoroutine (Task ());
	}

	public void Reset ()
	{
		// Clearing reset for the length of the call stops DisconnectCharge from setting the
		// player's MechanicController to not working.
		reset = false;
		DisconnectCharge ();
		reset = true;
	}

	public void DisconnectCharge ()
	{
		batteryCharge.Stop ();

		wire.SetActive (false);
		wireAnimation.SetActive (false);
		GetComponentInChildren<Button> ().enabled = false;
		box.enabled = true;
		if (reset) {
			GameObject.FindGameObjectWithTag ("Player").GetComponent<MechanicController> ().Working (false);
		}
		// Stopping coroutines cancels a pending Task, so disconnecting within three seconds leaves
		// the Animator off.
		StopAllCoroutines ();
		GetComponentInChildren<Animator> ().enabled = false;
		print ("dsfsd end");
		GetComponentInChildren<dragHandler> ().ResetPosition ();
	}

	IEnumerator Task ()
	{
		yield return new WaitForSeconds (3);
		GetComponentInChildren<Animator> ().enabled = true;
	}
}
