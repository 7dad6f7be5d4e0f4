using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An on-screen control that is Pressed while a pointer holds it down.
/// </summary>
public class ButtonControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public bool Pressed { get; private set; }

	public void OnPointerDown(PointerEventData eventData) {
		Pressed = true;
	}

	public void OnPointerUp(PointerEventData eventData) {
		Pressed = false;
	}
}
