/*
 * Implements the three drag interfaces, but only OnBeginDrag acts: it copies the object's world x
 * and y into startPosition and leaves z at its previous value.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent (typeof(BoxCollider))]
public class CustomButton : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	Vector3 startPosition;
	Transform startParent;
	public Transform targetPos;
	public SpriteCollection[] spr;


	public void OnBeginDrag (PointerEventData eventData)
	{
		print ("yess done");
		startPosition.x = transform.position.x;
		startPosition.y = transform.position.y;
	}

	public void OnDrag (PointerEventData eventData)
	{
	}

	public void OnEndDrag (PointerEventData eventData)
	{
	}
}
