/*
 * Acts as a singleton that turns the game's UI panels on and off in response to game, inventory,
 * economy and UI events, and turns button and key input into those events. At Start it uses saved
 * progress and best stats to choose between the tutorial and the start screen. Confirm, equip,
 * store promo and error views are activated or created first and then sent their data through
 * BroadcastMessage. Achievements go to a registered in-game callback or to short-lived popups.
 * Game over picks between the achievements modal and the game-over panel, and may add a rating
 * prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using GameAnalyticsSDK;

[RequireComponent(typeof(Canvas))]
public class UIManager : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake, and any later copy destroys its own GameObject.
	/// </summary>
	public static UIManager instance = null;

	[SerializeField] private Canvas myCanvas;
	[SerializeField] private EventSystem myEventSystem;
	// Windows
	[SerializeField] private GameObject hudPanel;
	[SerializeField] private GameObject startPanel;
	[SerializeField] private GameObject pausePanel;
	[SerializeField] private GameObject gameOverPanel;
	[SerializeField] private GameObject ratingPanel;
	[SerializeField] private GameObject confirmPanel;
	[SerializeField] private GameObject equipItemModal;
	[SerializeField] private GameObject continueModal;
	[SerializeField] private GameObject storePromoModal;
	[SerializeField] private GameObject achievementsModal;
	[SerializeField] private GameObject errorPanel;
	[SerializeField] private GameObject characterPanel;
	[SerializeField] private GameObject rewardPanel;
	[SerializeField] private GameObject tutorialPanel;
	[SerializeField] private GameObject slidersPanel;
	[SerializeField] private GameObject bigScreenshotPanel;

	[SerializeField] private Button pauseButton;
	[SerializeField] private Button equipButton;

	[SerializeField] private Transform achievementHolder;
	[SerializeField] private GameObject achievementPrefab;
	[SerializeField] private GameObject errorPrefab;

	private AchievedInGame achievementCallback;

	private void Awake() {
		// Make us a singleton
		if(instance == null) {
			instance = this;
		} else if(instance != this) {
			// A duplicate returns before touching any panel, so the first instance's UI state
			// stays as it is.
			Destroy(this.gameObject);
			return;
		}

		// Scales the drag threshold with the canvas, so 15 at scale factor 2 gives 30 pixels.
		// Rounding is always up, so a scale of 1.5 gives 23.
		myEventSystem.pixelDragThreshold = Mathf.CeilToInt(15 * myCanvas.scaleFactor);

		hudPanel.SetActive(true);
		startPanel.SetActive(false);
		pausePanel.SetActive(false);
		gameOverPanel.SetActive(false);
		ratingPanel.SetActive(false);
		confirmPanel.SetActive(false);
		equipItemModal.SetActive(false);
		continueModal.SetActive(false);
		storePromoModal.SetActive(false);
		achievementsModal.SetActive(false);
		characterPanel.SetActive(false);
		rewardPanel.SetActive(false);
		// Tutorial and slider panels start visible, and Start hides the tutorial when it isn't
		// needed.
		tutorialPanel.SetActive(true);
		slidersPanel.SetActive(true);
	}

	private void Start () {
		pauseButton.onClick.AddListener(clickPause);
		equipButton.onClick.AddListener(clickEquip);

		// These subscriptions happen in Start but are removed in OnDisable, so re-enabling the
		// object does not subscribe them again.
		GameEvents.OnGameLive += gameLive;

		GameEvents.OnPauseGame += pauseGame;
		GameEvents.OnShowEquip += ShowEquip;

		GameEvents.OnPlayerHit += showContinue;
		GameEvents.OnContinueGame += continueGame;
		GameEvents.OnEndGame += continueGame;
		GameEvents.OnGameOver += ShowGameOver;

		GameEvents.OnAchievement += showAchievement;
		InventoryEvents.OnAddItem += HandleOnAddItem;
		EconomyEvents.OnShowStorePromo += showStorePromo;
		EconomyEvents.OnShowStorePromoItem += showStorePromo;

		GameEvents.OnCloseAchievements += closeAchievements;

		GameEvents.OnShowError += showErrorMessage;

		GameEvents.OnShowConfirm += showConfirm;
		GameEvents.OnShowCharacter += ShowCharacter;

		UIEvents.OnShowBigScreenshot += showBigScreenshot;

		// Tutorialcheck
		if(
			!StatsManager.instance.TutorialRepeat && (
				StatsManager.instance.SaveData.TutorialComplete ||
				StatsManager.instance.DistanceBest > 300 ||
				StatsManager.instance.TakeDownBest > 10
			)
		) {
			// Reached when no repeat was requested and the tutorial is complete, the best distance
			// is over 300 or the best takedowns are over 10. A new player with a best of 120 and 3
			// takedowns takes the else branch instead.
			tutorialPanel.SetActive(false);
			hudPanel.SetActive(false);
			startPanel.SetActive(true);
			// An earned reward is shown in place of the start panel.
			if(StatsManager.instance.SaveData.RewardEarned()) {
				rewardPanel.SetActive(true);
				startPanel.SetActive(false);
			}
		} else {
			hudPanel.SetActive(false);
			tutorialPanel.SetActive(true);
			// TutorialManager answers this event by moving to its first step.
			TutorialEvents.TutorialStart();
		}

		showBigScreenshot(false);
	}

	private void OnDisable() {
		GameEvents.OnGameLive -= gameLive;

		GameEvents.OnPauseGame -= pauseGame;
		GameEvents.OnShowEquip -= ShowEquip;

		GameEvents.OnPlayerHit -= showContinue;
		GameEvents.OnContinueGame -= continueGame;
		GameEvents.OnEndGame -= continueGame;
		GameEvents.OnGameOver -= ShowGameOver;

		GameEvents.OnAchievement -= showAchievement;
		InventoryEvents.OnAddItem -= HandleOnAddItem;
		EconomyEvents.OnShowStorePromo -= showStorePromo;
		EconomyEvents.OnShowStorePromoItem -= showStorePromo;

		GameEvents.OnCloseAchievements -= closeAchievements;

		GameEvents.OnShowError -= showErrorMessage;

		GameEvents.OnShowConfirm -= showConfirm;
		GameEvents.OnShowCharacter -= ShowCharacter;

		UIEvents.OnShowBigScreenshot -= showBigScreenshot;
	}

	private void Update() {
		// Submit toggles pause during play. Jump opens equip only when Submit was not pressed in
		// the same frame.
		if(GameManager.InGame && Input.GetButtonDown("Submit")) {
			GameEvents.PauseGame(!GameManager.Pause);
		} else if(GameManager.InGame && Input.GetButtonDown("Jump")) {
			clickEquip();
		}
	}

	private void showBigScreenshot(bool visible) {
		bigScreenshotPanel.SetActive(visible);
	}

	private void showStorePromo() {
		storePromoModal.SetActive(true);
	}

	private void showStorePromo(Soomla.Store.PurchasableVirtualItem pvi) {
		storePromoModal.SetActive(true);
		storePromoModal.BroadcastMessage("SetItem", pvi);
	}

	private void showAchievement(AchievementCR achievement, bool display) {
		if(display && achievementCallback != null) {
			// The in-game popup queue, when one has registered, shows them one at a time.
			ShowAchievement(achievement);
		} else if(display) {
			// Without a callback, each achievement gets its own popup, which AnimateAchievement
			// destroys after two seconds.
			GameObject newAchievement = Instantiate(achievementPrefab);
			newAchievement.transform.SetParent(achievementHolder, false);
			newAchievement.BroadcastMessage("AddAchievementData", achievement);
			StartCoroutine(AnimateAchievement(newAchievement));
		}
	}

	private IEnumerator AnimateAchievement(GameObject achievementGO) {
		yield return new WaitForSeconds(2);
		Destroy(achievementGO);
	}

	private void HandleOnAddItem (PlayerItem item) {
		// During the tutorial, TutorialManager keeps the item for its Equip step, so the modal is
		// not opened here.
		if(!GameManager.InTutorial) {
			ShowEquip();
			equipItemModal.BroadcastMessage("SetFoundItem", item);
		}
	}

	private void showErrorMessage(string message) {
		GameObject error = Instantiate(errorPrefab);
		error.transform.SetParent(errorPanel.transform, false);
		error.BroadcastMessage("AddMessage", message);
	}

	private void clickQuit() {
		confirmPanel.SetActive(true);

		System.Action act = delegate {
			GameManager.instance.LoadLevel(Scene.Office);
		};

		// The analytics event is logged when the prompt opens, not when the action runs.
		confirmPanel.BroadcastMessage("SetMessage", "Are you sure you want to quit the current game?");
		confirmPanel.BroadcastMessage("SetAction", act);

		GameAnalytics.NewDesignEvent("Game:Button:Restart");
	}

	private void clickPause() {
		GameEvents.PauseGame(true);
		GameAnalytics.NewDesignEvent("Game:Button:Pause");
	}

	private void clickEquip() {
		// Time is frozen before the equip panel is requested.
		GameEvents.PauseTime(true);
		GameEvents.ShowEquip();
		GameAnalytics.NewDesignEvent("Game:Button:Equip");
	}

	private void clickResume() {
		GameEvents.PauseGame(false);
		GameAnalytics.NewDesignEvent("Game:Button:Resume");
	}

	/// <summary>
	/// The message is sent before the action, each one broadcast to the panel's components.
	/// </summary>
	private void showConfirm(string message, System.Action action) {
		confirmPanel.SetActive(true);
		confirmPanel.BroadcastMessage("SetMessage", message);
		confirmPanel.BroadcastMessage("SetAction", action);
	}

	/// <summary>
	/// A player hit swaps the HUD for the continue modal, and both the continue and end-game events
	/// bring it back.
	/// </summary>
	private void showContinue() {
		continueModal.SetActive(true);
		hudPanel.SetActive(false);
	}

	private void continueGame() {
		continueModal.SetActive(false);
		hudPanel.SetActive(true);
	}

	private void closeAchievements() {
		achievementsModal.SetActive(false);
		// Shows the game-over panel that ShowGameOver held back while achievements were pending.
		gameOverPanel.SetActive(true);
	}

	private void equipModalCallback(bool equipped, ItemPackage package) {
		hudPanel.SetActive(true);
		GameEvents.PauseTime(false);
	}

	private void pauseGame(bool pause) {
		if(pause) {
			ShowPause();
		} else {
			HidePause();
		}
	}

	private void gameLive() {
		hudPanel.SetActive(true);
		startPanel.SetActive(false);
	}

	/// <summary>
	/// A registered callback takes displayed achievements instead of popups, and passing null
	/// brings the popups back.
	/// </summary>
	public void AchievementCallback(AchievedInGame callback) {
		achievementCallback = callback;
	}

	private void ShowPause() {
		hudPanel.SetActive(false);
		pausePanel.SetActive(true);

		UIEvents.ShowSlider(true);
	}

	/// <summary>
	/// Goes back to the HUD during play or to the start panel otherwise. It also hides the equip,
	/// character and reward panels that may have been opened.
	/// </summary>
	public void HidePause() {
		if(GameManager.InGame) {
			hudPanel.SetActive(true);
		} else {
			startPanel.SetActive(true);
		}

		pausePanel.SetActive(false);
		equipItemModal.SetActive(false);
		characterPanel.SetActive(false);
		rewardPanel.SetActive(false);

		UIEvents.ShowSlider(false);
	}

	private void ShowEquip() {
		hudPanel.SetActive(false);
		pausePanel.SetActive(false);
		startPanel.SetActive(false);
		equipItemModal.SetActive(true);
	}

	private void ShowCharacter() {
		hudPanel.SetActive(false);
		pausePanel.SetActive(false);
		startPanel.SetActive(false);
		equipItemModal.SetActive(false);
		characterPanel.SetActive(true);
	}

	public void ShowGameOver() {
		hudPanel.SetActive(false);

		// Unreported achievements come first, and their modal leads to game over through
		// closeAchievements.
		if(StatsManager.instance.AchievementsUnreported.Count > 0) {
			achievementsModal.SetActive(true);
			gameOverPanel.SetActive(false);
		} else {
			achievementsModal.SetActive(false);
			gameOverPanel.SetActive(true);
		}

		if
		(
			!StatsManager.instance.SaveData.Rated &&
			StatsManager.instance.SaveData.ReviewDateTime <= System.DateTime.Now &&
			StatsManager.instance.TotalRuns > 10 &&
			StatsManager.instance.DistanceBest > 300 &&
			StatsManager.instance.TakeDownBest > 10 &&
			StatsManager.instance.TotalRuns % (StatsManager.GetSetting("show_rate_modal", 2)) == 1
		) {
			// Needs an unrated player past the review date with over 10 runs, a best distance over
			// 300 and over 10 takedowns. The prompt then shows when TotalRuns modulo the
			// show_rate_modal setting is 1, so with 2 it shows on odd runs such as 11 and 13.
			ratingPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Does nothing until AchievementCallback has registered a handler.
	/// </summary>
	public void ShowAchievement(AchievementCR achievement) {
		if(achievementCallback != null) {
			achievementCallback(achievement);
		}
	}

}
