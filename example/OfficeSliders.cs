using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example {
	public static partial class Scenes {
		/// <summary>The settings slider with its five grids (named as their titles read), the control layout on the HUD
		/// and the start screen's email button.</summary>
		static partial void OfficeSliders(GameObject canvas) {
			// The canvas must carry a UIManager, whose hudPanel and startPanel are also read at
			// the end.
			var ui = canvas.GetComponent<UIManager>();
			GameObject panel = Panel(ui, "slidersPanel", canvas, typeof(Image), typeof(SlidersModal));
			var sliders = panel.GetComponent<SlidersModal>();
			Transform display = UI("displayPanel", panel.transform).transform;
			Set(sliders, "displayPanel", (RectTransform)display);
			// Both parts rest off screen; SlidersModal slides them on when it opens.
			((RectTransform)display).anchoredPosition = new Vector2(0f, -720f);
			Set(sliders, "title", UI("title", display, typeof(Text)).GetComponent<Text>());
			Transform buttons = UI("buttonsPanel", panel.transform).transform;
			((RectTransform)buttons).anchoredPosition = new Vector2(0f, 440f);
			Set(sliders, "buttonsPanel", (RectTransform)buttons);
			// Six tab buttons, one per grid and then close; each name is also the one it is set
			// under on SlidersModal.
			foreach (string tab in new[] { "settingsButton", "statsButton", "creditsButton", "achievementsButton", "emailButton", "closeButton" }) {
				Set(sliders, tab, UI(tab, buttons, typeof(Button)).GetComponent<Button>());
			}

			GameObject settings = UI("Settings", display);
			Set(sliders, "settingsGrid", (RectTransform)settings.transform);
			UI("controlToggle", settings.transform, typeof(Button), typeof(ControlToggle));
			UI("musicButton", settings.transform, typeof(Button), typeof(MusicButton));
			UI("helpToggle", settings.transform, typeof(Toggle), typeof(HelpToggle));
			UI("restoreItems", settings.transform, typeof(RestoreItems));

			// This grid and the three after it are turned off below, and waking a tree skips
			// inactive objects, so their components first wake when shown.
			GameObject stats = UI("Stats", display, typeof(StatsUI));
			Set(sliders, "statsGrid", (RectTransform)stats.transform);
			Set(stats.GetComponent<StatsUI>(), "statItemPrefab", EngineHost.Prefab("statItemPrefab", typeof(StatItemUI)));

			GameObject credits = UI("Credits", display, typeof(CreditsUI));
			Set(sliders, "creditsGrid", (RectTransform)credits.transform);
			Set(credits.GetComponent<CreditsUI>(), "creditItemPrefab", EngineHost.Prefab("creditItemPrefab", typeof(CreditItemUI)));
			Set(credits.GetComponent<CreditsUI>(), "credits", new[] { Resources.Load<Credits>("Credits") });

			GameObject achievements = UI("Achievements", display, typeof(AchievementListUI));
			Set(sliders, "achievementsGrid", (RectTransform)achievements.transform);

			GameObject email = UI("Email", display, typeof(EmailSignUp));
			Set(sliders, "emailGrid", (RectTransform)email.transform);
			var signUp = email.GetComponent<EmailSignUp>();
			GameObject signupDisplay = UI("signupDisplay", email.transform);
			// Set as the object itself, not as one of its components.
			Set(signUp, "signupDisplay", signupDisplay);
			Set(signUp, "emailInput", UI("emailInput", signupDisplay.transform, typeof(InputField)).GetComponent<InputField>());
			Set(signUp, "signUpButton", UI("signUpButton", signupDisplay.transform, typeof(Button)).GetComponent<Button>());
			Set(signUp, "facebookButton", UI("facebookButton", signupDisplay.transform, typeof(Button)).GetComponent<Button>());

			// Only the settings grid is showing when the scene starts.
			foreach (GameObject grid in new[] { stats, credits, achievements, email }) grid.SetActive(false);

			// hudPanel and startPanel must already be set on the UIManager; these two controls
			// hang under those panels, not under the sliders.
			UI("controlLayout", Get<GameObject>(ui, "hudPanel").transform, typeof(ControlLayout));
			UI("EmailButton", Get<GameObject>(ui, "startPanel").transform, typeof(EmailButton));
		}
	}
}
