// A plain stand-in for the Unity engine's UI and event system: it holds state only, and draws
// nothing.
namespace UnityEngine.UI
{
	[RequireComponent (typeof(RectTransform))]
	public class Image : Behaviour
	{
		public Color color = Color.white;
		public float fillAmount = 1;

		public bool IsActive ()
		{
			return isActiveAndEnabled;
		}

		public void SetNativeSize ()
		{
		}
	}

	[RequireComponent (typeof(RectTransform))]
	public class Text : Behaviour
	{
		public string text = "";
	}

	[RequireComponent (typeof(RectTransform))]
	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag (PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag (PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag (PointerEventData eventData);
	}
}
