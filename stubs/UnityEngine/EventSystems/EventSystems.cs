// Stand-in for UnityEngine.EventSystems: the event system, pointer data and the pointer handler interfaces
// the host calls when it clicks or presses a UI object.
namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public GameObject pointerPress;
		public Vector2 position;
	}

	public interface IEventSystemHandler {}
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public class EventSystem : Behaviour {
		public int pixelDragThreshold = 5;
		public static EventSystem current {
			get { return Object.FindObjectOfType<EventSystem>(); }
		}
		/// <summary>Touches the host sends are over the game world, not over UI.</summary>
		public bool IsPointerOverGameObject(int pointerId) { return false; }
		public bool IsPointerOverGameObject() { return false; }
	}
}
