using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example {
	public static partial class Scenes {
		/// <summary>The run's screens on the Canvas: the HUD (with the up and down buttons the player steers by),
		/// start, pause, confirm, continue, game over and the error panel. Buttons and texts the scripts hold and
		/// nothing else sets are left to the blank fill, named after their fields.</summary>
		static partial void OfficeRunScreens(GameObject canvas) {
			var ui = canvas.GetComponent<UIManager>();
			GameObject hud = Panel(ui, "hudPanel", canvas);
			Set(ui, "pauseButton", UI("pauseButton", hud.transform, typeof(Image), typeof(Button)).GetComponent<Button>());
			Set(ui, "equipButton", UI("equipButton", hud.transform, typeof(Image), typeof(Button)).GetComponent<Button>());
			UI("TraveledStat", hud.transform, typeof(Text), typeof(TraveledStat));
			UI("TakedownStat", hud.transform, typeof(Text), typeof(TakedownStat));
			var movement = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
			GameObject controls = UI("buttonControls", hud.transform);
			Set(movement, "buttonControls", controls);
			Set(movement, "upButton", UI("upButton", controls.transform, typeof(Image), typeof(ButtonControl)).GetComponent<ButtonControl>());
			Set(movement, "downButton", UI("downButton", controls.transform, typeof(Image), typeof(ButtonControl)).GetComponent<ButtonControl>());

			GameObject start = Panel(ui, "startPanel", canvas, typeof(StartModal));
			Set(start.GetComponent<StartModal>(), "tipScript", Resources.Load<TextAsset>("Scripts/Tips"));
			Set(start.GetComponent<StartModal>(), "thoughtScript", Resources.Load<TextAsset>("Scripts/Thoughts"));
			// Wired as the scene wires it: to the GameManager in charge when clicked.
			UI("storeButton", start.transform, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(() => GameManager.instance.LoadLevel(Scene.Store));

			Panel(ui, "pausePanel", canvas, typeof(PauseModal));
			Panel(ui, "confirmPanel", canvas, typeof(ConfirmModal));
			Panel(ui, "continueModal", canvas, typeof(ContinueModal));
			GameObject gameOver = Panel(ui, "gameOverPanel", canvas, typeof(GameOver));
			Set(gameOver.GetComponent<GameOver>(), "gameOverScript", Resources.Load<TextAsset>("Scripts/Game Over"));
			Panel(ui, "errorPanel", canvas);
			Set(ui, "errorPrefab", EngineHost.Prefab("errorPrefab", typeof(Text), typeof(ErrorMessage)));
		}

		/// <summary>A panel of the Canvas held by UIManager's field of that name.</summary>
		static GameObject Panel(UIManager ui, string field, GameObject canvas, params System.Type[] components) {
			GameObject panel = UI(field, canvas.transform, components);
			Set(ui, field, panel);
			return panel;
		}
	}
}
