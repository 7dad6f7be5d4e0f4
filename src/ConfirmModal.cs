/*
 * Generic yes/no dialog: the caller sets the text and a callback. Confirm runs that callback and
 * then hides the dialog; cancel only hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class ConfirmModal : MonoBehaviour {
	[SerializeField] private Button confirmButton;
	[SerializeField] private Button cancelButton;
	[SerializeField] private Text message;

	private Action confirmAction;


	void Awake() {
		confirmButton.onClick.AddListener(clickConfirm);
		cancelButton.onClick.AddListener(clickCancel);
	}

	public void SetMessage(string msg) {
		message.text = msg;
	}

	/// <summary>
	/// Replaces any earlier callback, so set it before the dialog is shown.
	/// </summary>
	public void SetAction(Action action) {
		confirmAction = action;
	}

	void clickCancel() {
		gameObject.SetActive(false);
	}

	void clickConfirm() {
		confirmAction.Invoke();
		gameObject.SetActive(false);
	}
}
