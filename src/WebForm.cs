using UnityEngine;
using System.Collections;

/// <summary>
/// Posts formData to the game's web service, the same web root the settings come from.
/// </summary>
public class WebForm : MonoBehaviour {
	protected WWWForm formData;
	protected bool success;
	protected string errorMessage;

	private string webRoot {
		get {
			if (Debug.isDebugBuild) {
				return "http://settings-beta.example";
			}
			return "https://settings.example";
		}
	}

	protected virtual void Awake() {
		formData = new WWWForm();
	}

	/// <summary>
	/// Sets success, or errorMessage from the answer's text, or the request's error without one.
	/// </summary>
	protected IEnumerator FormPostRequest(string path) {
		WWW request = new WWW(webRoot + path, formData);
		yield return request;

		success = string.IsNullOrEmpty(request.error);
		if (success) {
			errorMessage = null;
		} else if (!string.IsNullOrEmpty(request.text)) {
			errorMessage = request.text;
		} else {
			errorMessage = request.error;
		}
	}
}
