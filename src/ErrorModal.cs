/*
 * Shows a message and destroys itself 5 seconds later, or 0.1 seconds after any click on it,
 * whichever comes first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ErrorModal : MonoBehaviour, IPointerClickHandler {
	[SerializeField] private Text message;

	public void AddMessage(string msg) {
		message.text = msg;
		Destroy(gameObject, 5.0f);
	}

	public void OnPointerClick(PointerEventData eventData) {
		Destroy(gameObject, 0.1f);
	}
}
