/*
 * Tints a leaderboard button to match the social sign-in state, listening for sign-in events while
 * enabled. A click opens the platform leaderboard and logs an analytics design event, or starts
 * authentication if not signed in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameAnalyticsSDK;


/// <summary>
/// Clicking this element shows the leaderboard when signed in, otherwise starts the social sign-in
/// </summary>
public class LeaderboardButton : MonoBehaviour,IPointerClickHandler {

	[SerializeField]
	private	Color enableColor;
	private Color disableColor = Color.gray;

	private Image image;


	private void Awake() {
		image = GetComponent<Image>();
    }

	private void OnEnable() {
		GameEvents.OnSocialSignIn += leaderboardSignin;
		// If GameManager.instance does not exist yet, the image keeps its current color until the
		// next sign-in event.
		if(GameManager.instance) {
			leaderboardSignin(GameManager.instance.SocialSignedIn);
		}
	}

	private void OnDisable() {
		// Unsubscribing here stops the static event from calling into a disabled or destroyed
		// button.
		GameEvents.OnSocialSignIn -= leaderboardSignin;
	}

	private void leaderboardSignin(bool success) {
		if(success) {
			enable();
		} else {
			disable();
		}
	}

	private	void enable() {
		image.color = enableColor;
    }

	private	void disable() {
		image.color = disableColor;
    }

	#region IPointerClickHandler implementation

	public void OnPointerClick(PointerEventData eventData) {
		// Unlike OnEnable, this does not check that GameManager.instance exists.
		if(GameManager.instance.SocialSignedIn) {
			Social.ShowLeaderboardUI();
			GameAnalytics.NewDesignEvent("Social:Standings:Leaderboard");
		} else {
			GameManager.instance.SocialAuthenticate();
		}
	}

	#endregion
}
