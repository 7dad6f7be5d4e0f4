using System;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example {
	public static partial class Scenes {
		/// <summary>The settings slider with its five grids (named as their titles read), the control layout on the HUD
		/// and the start screen's email button. Parts another builder made first are found and reused.</summary>
		static partial void OfficeSliders(GameObject canvas) {
			var ui = canvas.GetComponent<UIManager>();
			GameObject panel = Part(canvas.transform, "slidersPanel", typeof(Image), typeof(SlidersModal));
			Set(ui, "slidersPanel", panel);
			var sliders = panel.GetComponent<SlidersModal>();
			Transform display = Part(panel.transform, "displayPanel").transform;
			Set(sliders, "displayPanel", (RectTransform)display);
			// Both parts rest off screen; SlidersModal slides them on when it opens.
			((RectTransform)display).anchoredPosition = new Vector2(0f, -720f);
			Set(sliders, "title", Part(display, "title", typeof(Text)).GetComponent<Text>());
			Transform buttons = Part(panel.transform, "buttonsPanel").transform;
			((RectTransform)buttons).anchoredPosition = new Vector2(0f, 440f);
			Set(sliders, "buttonsPanel", (RectTransform)buttons);
			foreach (string tab in new[] { "settingsButton", "statsButton", "creditsButton", "achievementsButton", "emailButton", "closeButton" }) {
				Set(sliders, tab, Part(buttons, tab, typeof(Button)).GetComponent<Button>());
			}

			GameObject settings = Part(display, "Settings");
			Set(sliders, "settingsGrid", (RectTransform)settings.transform);
			Part(settings.transform, "controlToggle", typeof(Button), typeof(ControlToggle));
			Part(settings.transform, "musicButton", typeof(Button), typeof(MusicButton));
			Part(settings.transform, "helpToggle", typeof(Toggle), typeof(HelpToggle));
			Part(settings.transform, "restoreItems", typeof(RestoreItems));

			GameObject stats = Part(display, "Stats", typeof(StatsUI));
			Set(sliders, "statsGrid", (RectTransform)stats.transform);
			Set(stats.GetComponent<StatsUI>(), "statItemPrefab", EngineHost.Prefab("statItemPrefab", typeof(StatItemUI)));

			GameObject credits = Part(display, "Credits", typeof(CreditsUI));
			Set(sliders, "creditsGrid", (RectTransform)credits.transform);
			Set(credits.GetComponent<CreditsUI>(), "creditItemPrefab", EngineHost.Prefab("creditItemPrefab", typeof(CreditItemUI)));
			Set(credits.GetComponent<CreditsUI>(), "credits", new[] { Resources.Load<Credits>("Credits") });

			GameObject achievements = Part(display, "Achievements", typeof(AchievementListUI));
			Set(sliders, "achievementsGrid", (RectTransform)achievements.transform);

			GameObject email = Part(display, "Email", typeof(EmailSignUp));
			Set(sliders, "emailGrid", (RectTransform)email.transform);
			var signUp = email.GetComponent<EmailSignUp>();
			GameObject signupDisplay = UI("signupDisplay", email.transform);
			Set(signUp, "signupDisplay", signupDisplay);
			Set(signUp, "emailInput", UI("emailInput", signupDisplay.transform, typeof(InputField)).GetComponent<InputField>());
			Set(signUp, "signUpButton", UI("signUpButton", signupDisplay.transform, typeof(Button)).GetComponent<Button>());
			Set(signUp, "facebookButton", UI("facebookButton", signupDisplay.transform, typeof(Button)).GetComponent<Button>());

			// Only the settings grid is showing when the scene starts.
			foreach (GameObject grid in new[] { stats, credits, achievements, email }) grid.SetActive(false);

			Part(Get<GameObject>(ui, "hudPanel").transform, "controlLayout", typeof(ControlLayout));
			Part(Get<GameObject>(ui, "startPanel").transform, "EmailButton", typeof(EmailButton));

			// The UI object of that name under the parent, made if missing, with the components it lacks.
			static GameObject Part(Transform parent, string name, params Type[] components) {
				Transform found = parent.Find(name);
				GameObject go = found != null ? found.gameObject : UI(name, parent);
				foreach (Type t in components) {
					if (go.GetComponent(t) == null) go.AddComponent(t);
				}
				return go;
			}
		}
	}
}
