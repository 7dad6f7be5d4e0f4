/*
 * After a confirm dialog, sets StatsManager's tutorial repeat flag and loads the Office scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepeatTutorial : MonoBehaviour {
	[SerializeField] private Button button;

	void Awake() {
		button.onClick.AddListener(clickRepeat);
	}

	//* Clicking buttons
	void clickRepeat() {
        // repeat runs only when the dialog calls back.
        GameEvents.ShowConfirm("Are you sure you want to load the tutorial?", () => {
            repeat();
        });
	}

	//* Load function
	void repeat() {
        StatsManager.instance.TutorialRepeat = true;
        GameManager.instance.LoadLevel(Scene.Office);
	}
}
