/*
 * Shows the last recorded screenshot as a clickable thumbnail and hides itself when there is none;
 * a click raises ShowBigScreenshot with the show flag set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using GameAnalyticsSDK;

public class BigScreenshotButton : MonoBehaviour, IPointerClickHandler {
	[SerializeField]
	private bool show;

	private Image screenshot;

	private void Awake() {
		screenshot = GetComponent<Image> ();
	}

	public void OnPointerClick(PointerEventData eventData) {
		UIEvents.ShowBigScreenshot (show);
	}

	private void OnEnable () {
		Texture2D image = RecordingManager.GetLastScreenshot ();

		gameObject.SetActive (image != null);

		if (image != null) {
			// The sprite covers the whole texture and has a centred pivot.
			screenshot.sprite = Sprite.Create (image, new Rect (0.0f, 0.0f, image.width, image.height), new Vector2 (0.5f, 0.5f)); 
		}
	}
}
