/*
 * Two-dimensional-physics version of dragHandler's brush, hand and snap behavior, with no sounds,
 * lever or position reset. It follows the mouse while dragged and drives the bike's ImageFadeOut
 * for objects named Brush or Hand. Once released over targetPos's 2D trigger, it snaps onto it and
 * adds to GameManager.Instance.backLightTask, enabling the screw handlers from 5 onward.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent (typeof(BoxCollider2D))]
public class dragHandler2D : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	Vector3 startPosition;
	Transform startParent;
	public Transform targetPos;
	public SpriteCollection[] spr;
	bool snap;
	public GameObject lightDialog;
	public ImageFadeOut[] fadeOut;
	public GameObject Dialog;
	public Text dialogTxt;
	public SwipeHandler[] sHandler;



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
			fadeOut [GameManager.Instance.bike-1].FadeOut (true);
		} else if (gameObject.name == "Hand") {
			// bike and vinyl are 1-based; for example, bike 1 with vinyl 2 uses spr[0].fadeOut[1].
			spr [GameManager.Instance.bike-1].fadeOut [GameManager.Instance.vinyl-1].Fadein (true);
		}
		gameObject.GetComponent<RectTransform> ().position = Input.mousePosition;
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		snap = true;
		if (gameObject.name == "Brush") {
			fadeOut [GameManager.Instance.bike-1].FadeOut (false);
		} else if (gameObject.name == "Hand") {
			spr [GameManager.Instance.bike-1].fadeOut [GameManager.Instance.vinyl-1].Fadein (false);
		}

	}

	/// <summary>
	/// Called each physics step while overlapping. Because snap is set only on release, a part
	/// dragged across the target is not placed mid-drag.
	/// </summary>
	void OnTriggerStay2D (Collider2D col)
	{
		if (col.transform == targetPos) {
			Snap ();
		}
	}

	void Snap ()
	{
		if (snap) {

			GameManager.Instance.backLightTask++;
			if (GameManager.Instance.backLightTask >= 5) {
				dialogTxt.text = "Good! Now swipe on the screws to tighten them";
				Dialog.SetActive (true);
				for (int i = 0; i < sHandler.Length; i++) {
					sHandler [i].enabled = true;
				}
				print ("show some instruciton for next  task");
			}
			// The new tag and the disabled component mark the part as done; clearing snap stops
			// further counts from continuing trigger stays.
			gameObject.tag = "collided";
			GetComponent<dragHandler2D> ().enabled = false;
			snap = false;
			gameObject.transform.position = targetPos.position;
			gameObject.transform.rotation = targetPos.rotation;
		}
	}
}
