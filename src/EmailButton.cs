/*
 * Shows the email signup reward from the reward_email_signup setting, 100 by default, and opens
 * the email panel when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

using GameAnalyticsSDK;

public class EmailButton : MonoBehaviour {
	[SerializeField]
	private Text reward;
	[SerializeField]
	private Button button;

	private void Start() {
		reward.text = StatsManager.GetSetting ("reward_email_signup", 100).ToString ();

		button.onClick.AddListener (clickButton);
	}

	private void clickButton () {
		UIEvents.ShowEmail (true);
	}
}
