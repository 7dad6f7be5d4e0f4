/*
 * Pause-menu buttons: resume raises the unpause event at once, while restart first asks for
 * confirmation and reloads the office scene only if the player confirms.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class PauseModal : MonoBehaviour {
	
	[SerializeField] private Button resumeButton;
	[SerializeField] private Button restartButton;
	
	private void Awake(){
		resumeButton.onClick.AddListener(clickResume);
		restartButton.onClick.AddListener(clickRestart);
	}
	
	
	private void clickResume(){
		GameEvents.PauseGame(false);
	}
	
	private void clickRestart(){
		GameEvents.ShowConfirm("Are you sure you want to restart the current game?", () => {
			GameManager.instance.LoadLevel(Scene.Office);
		});
	}
}
