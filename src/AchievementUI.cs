/*
 * Fills one achievement entry from an AchievementCR through AddAchievementData, the message that
 * the achievement list and pop-up code broadcast, and colours the entry's own background Image by
 * whether the achievement is earned.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementUI : MonoBehaviour {
	[SerializeField]
	private Image image;
	[SerializeField]
	private Text title;
	[SerializeField]
	private Text description;
	[SerializeField]
	private Text greenbacks;
	[SerializeField]
	private Color achievedColor;
	[SerializeField]
	private Color notAchievedColor;

	private Image background;

	private void Awake() {
		background = GetComponent<Image> ();
	}

	public void AddAchievementData (AchievementCR achievement) {
		image.sprite = achievement.Image;
		title.text = achievement.Title;
		description.text = achievement.Description;
		// "n0" adds group separators and no decimals, so 12500 shows as 12,500 in an English
		// culture.
		greenbacks.text = achievement.Greenbacks.ToString ("n0");

		if (achievement.Tracker.Achieved) {
			background.color = achievedColor;
		} else {
			background.color = notAchievedColor;

			Color gray = Color.gray;
			gray.a = 0.5f;

			image.color = gray;
		}
	}
}
