/*
 * Runs a sliding panel with tabbed grids for settings, stats, credits, achievements and email
 * sign-up. UIEvents show-events and the close button slide the buttons and display panels in or
 * out through Utils.AnimateUI. Tab buttons swap grids by sliding the display panel out, switching
 * the active grid, then sliding it back in. The open grid and a transitioning flag are shared by
 * the tab coroutine and the event handlers, and the handlers stop any running slide first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class SlidersModal : MonoBehaviour {
	
	[SerializeField] private RectTransform buttonsPanel;
	[SerializeField] private RectTransform displayPanel;
	
	[SerializeField] private RectTransform creditsGrid;
	[SerializeField] private RectTransform statsGrid;
	[SerializeField] private RectTransform settingsGrid;
	[SerializeField] private RectTransform achievementsGrid;
	[SerializeField] private RectTransform emailGrid;

	[SerializeField] private Button closeButton;
	[SerializeField] private Button settingsButton;
	[SerializeField] private Button creditsButton;
	[SerializeField] private Button statsButton;
	[SerializeField] private Button achievementsButton;
	[SerializeField] private Button emailButton;
	
	[SerializeField] private Text title;
	
	/// <summary>
	/// The grid currently shown. Only showGrid sets it, and TransitionGrids compares against it to
	/// skip reopening the same tab.
	/// </summary>
	private RectTransform open;
	
	private Dictionary<RectTransform, Vector2> uiOnPosition;
	private Dictionary<RectTransform, Vector2> uiOffPosition;
	
	private List<RectTransform> grids;
	
	private Image background;
	
	/// <summary>
	/// True while TransitionGrids is partway through a swap, so a second tab press during the slide
	/// is ignored instead of stacking animations.
	/// </summary>
	private bool transitioning;
	
	private void Awake(){
		grids = new List<RectTransform>();
		grids.Add(settingsGrid);
		grids.Add(statsGrid);
		grids.Add(creditsGrid);
		grids.Add(achievementsGrid);
		grids.Add(emailGrid);
		
		uiOnPosition = new Dictionary<RectTransform, Vector2>();
		// The scene layout is the hidden pose. Shown positions are offsets from it (buttons panel
		// 160 units down, display panel 450 units up), and the off positions are the authored
		// ones.
		uiOnPosition.Add(buttonsPanel, buttonsPanel.anchoredPosition + new Vector2(0f, -160f));
		uiOnPosition.Add(displayPanel, displayPanel.anchoredPosition + new Vector2(0f, 450f));
		
		uiOffPosition = new Dictionary<RectTransform, Vector2>();
		uiOffPosition.Add(buttonsPanel, buttonsPanel.anchoredPosition);
		uiOffPosition.Add(displayPanel, displayPanel.anchoredPosition);
		
		closeButton.onClick.AddListener(close);
		
		creditsButton.onClick.AddListener(() => {
			StartCoroutine(TransitionGrids(creditsGrid));
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:Credits");
		});
		
		statsButton.onClick.AddListener(() => {
			StartCoroutine(TransitionGrids(statsGrid));
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:Stats");
		});
		
		settingsButton.onClick.AddListener(() => {
			StartCoroutine(TransitionGrids(settingsGrid));
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:Settings");
		});
		
		achievementsButton.onClick.AddListener(() => {
			StartCoroutine(TransitionGrids(achievementsGrid));
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:Achievements");
		});
		
		emailButton.onClick.AddListener(() => {
			StartCoroutine(TransitionGrids(emailGrid));
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:EmailSignUp");
		});
		
		// The backdrop starts off and settings is the first grid, so an open that names no tab
		// shows settings.
		background = GetComponent<Image>();
		background.enabled = false;
		showGrid(settingsGrid);
	}

	private void Update () {
		// Escape or Fire1 closes the slider only outside gameplay and only while the backdrop is
		// on, which toggleDisplay enables only when showing.
		if(!GameManager.InGame && background.enabled){
			if(Input.GetKey(KeyCode.Escape) || Input.GetButtonDown("Fire1")){
				close();
			}
		}
	}
	
	private void OnEnable(){
		UIEvents.OnShowSlider += toggleDisplay;
		UIEvents.OnShowSettings += toggleSettingsDisplay;
		UIEvents.OnShowStats += toggleStatsDisplay;
		UIEvents.OnShowCredits += toggleCreditsDisplay;
		UIEvents.OnShowEmail += toggleEmailDisplay;
		UIEvents.OnShowAchievements += toggleAchievementsDisplay;
	}
	
	private void OnDisable(){
		UIEvents.OnShowSlider -= toggleDisplay;
		UIEvents.OnShowSettings -= toggleSettingsDisplay;
		UIEvents.OnShowStats -= toggleStatsDisplay;
		UIEvents.OnShowCredits -= toggleCreditsDisplay;
		UIEvents.OnShowEmail -= toggleEmailDisplay;
		UIEvents.OnShowAchievements -= toggleAchievementsDisplay;
	}
	
	private void toggleDisplay(bool visible = true){
		// A tab still sliding would bring the panel back after it is hidden, so every slide stops
		// here and the new one starts from where the panel is.
		StopAllCoroutines();
		// StopAllCoroutines can end TransitionGrids between its two slides, which would leave this
		// flag stuck true and block every later tab change.
		transitioning = false;
		
		// In game, the close button and backdrop stay hidden, and the slides pass 0 instead of 40
		// to AnimateUI.
		closeButton.gameObject.SetActive(!GameManager.InGame);
		background.enabled = visible && !GameManager.InGame;
		
		if(visible){
			StartCoroutine(Utils.AnimateUI(displayPanel, uiOnPosition[displayPanel], GameManager.InGame ? 0 : 40));
			StartCoroutine(Utils.AnimateUI(buttonsPanel, uiOnPosition[buttonsPanel], GameManager.InGame ? 0 : 40));
		}else{
			StartCoroutine(Utils.AnimateUI(displayPanel, uiOffPosition[displayPanel], GameManager.InGame ? 0 : 40));
			StartCoroutine(Utils.AnimateUI(buttonsPanel, uiOffPosition[buttonsPanel], GameManager.InGame ? 0 : 40));
		}
	}
	
	private void close(){
		// After hiding, the start and game-over events are both raised with true, so whichever of
		// those screens is listening slides back in.
		toggleDisplay(false);
		UIEvents.ShowStart(true);
		UIEvents.ShowGameOver(true);
	}
	
	private void toggleSettingsDisplay(bool visible){
		// The grid is picked before sliding so the panel arrives with the right content. With
		// visible false, it still switches grids while hiding.
		showGrid(settingsGrid);
		toggleDisplay(visible);
		
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:Settings");
	}
	
	private void toggleCreditsDisplay(bool visible){
		showGrid(creditsGrid);
		toggleDisplay(visible);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:Credits");
	}
	
	private void toggleStatsDisplay(bool visible){
		showGrid(statsGrid);
		toggleDisplay(visible);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:Stats");
	}
	
	private void toggleEmailDisplay(bool visible){
		showGrid(emailGrid);
		toggleDisplay(visible);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:EmailSignUp");
	}
	
	private void toggleAchievementsDisplay(bool visible){
		showGrid(achievementsGrid);
		toggleDisplay(visible);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:Achievements");
	}
	
	private IEnumerator TransitionGrids(RectTransform toShow){
		// Ignores presses for the tab already open or while a swap is running. The grid changes
		// only after the display panel reaches its off position.
		if(toShow != open && !transitioning){
			transitioning = true;
			yield return StartCoroutine(Utils.AnimateUI(displayPanel, uiOffPosition[displayPanel], 40));
			showGrid(toShow);
			yield return StartCoroutine(Utils.AnimateUI(displayPanel, uiOnPosition[displayPanel], 40));
			transitioning = false;
		}
	}
	
	private void showGrid(RectTransform toShow){
		open = toShow;
		// The title is the grid's GameObject name in upper case, so renaming a grid in the scene
		// renames its heading.
		title.text = toShow.gameObject.name.ToUpper();
		foreach(RectTransform grid in grids){
			grid.gameObject.SetActive(grid == toShow);
		}
	}
}
