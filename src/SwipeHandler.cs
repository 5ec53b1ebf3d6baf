/*
 * Turns a screw image by swiping. With taillight set, each swipe spins and shrinks the image for
 * 1.4 s, and a new swipe is ignored until that finishes. After the third swipe the handler adds
 * one to GameManager.Instance.backLightTask and disables itself. With taillight cleared, the image
 * only spins while it is being dragged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	Vector3 startPosition;
	Transform startParent;
	bool rotate;
	int counter;
	public bool taillight=true;
	bool drag=true;
	public GameObject dialog;
	public Text dialogTxt;
	public GameObject backLightDialog;
	public AudioSource screwSqueak;

	public void OnBeginDrag (PointerEventData eventData)
	{
		startPosition.x = transform.position.x;
		startPosition.y = transform.position.y;
		startParent = transform.parent;
		gameObject.GetComponent<Image> ().SetNativeSize ();
	}

	public void OnDrag (PointerEventData eventData)
	{
		if (!taillight) {
			rotate = true;
		}
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		// Compares the pointer's screen x with the world x saved at drag start; any nonzero
		// difference counts, in either direction.
		if (eventData.position.x - startPosition.x > 0 || eventData.position.x - startPosition.x < 0) {
			
			if (drag && taillight) {
				drag = false;
				counter++;
				rotate = true;
				StartCoroutine (Delay ());
			}
		}
		if (!taillight) {
			rotate = false;
		}
	}

	/// <summary>
	/// Each swipe shrinks the image by about 0.21 per axis, so about 0.63 after three. For example,
	/// starting from backLightTask 5, the value at which dragHandler enables these handlers, the
	/// first screw to finish raises it to 6 and shows the prompt. The second raises it to 7 and
	/// completes the task.
	/// </summary>
	IEnumerator Delay ()
	{
		if (!screwSqueak.isPlaying) {
			screwSqueak.Play ();
		}
		yield return new WaitForSeconds (1.4f);
		drag = true;
		rotate = false;
		if (counter >= 3) {
			if (++GameManager.Instance.backLightTask >= 7) {
				backLightDialog.SetActive (false);
				GameObject.FindGameObjectWithTag ("Player").GetComponent<MechanicController> ().TaskComplete ();
				dialog.SetActive (false);

			}
			if (GameManager.Instance.backLightTask < 7) {
				dialogTxt.text = "Good!Now tighten the other screw";
				dialog.SetActive (true);
			}
			GetComponent<SwipeHandler> ().enabled = false;
		}
		screwSqueak.Stop ();
	}

	void Update ()
	{
		if (rotate) {
			
			// Turns at 100 degrees per second clockwise. In taillight mode it also shrinks by
			// 0.15 on each axis every second.
			transform.Rotate (0, 0, Time.deltaTime * -100);
			if (taillight) {
				transform.localScale = new Vector3 (transform.localScale.x - Time.deltaTime * 0.15f, transform.localScale.y - Time.deltaTime * 0.15f, transform.localScale.z - Time.deltaTime * 0.15f);
			}
		}
	}
}
