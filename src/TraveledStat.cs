/*
 * Polls StatsManager's distance each frame and rewrites this Text, with thousands separators, only
 * when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;


public class TraveledStat : MonoBehaviour {
	private Text display;
	private int lastValue;

	void Start() {
		display = GetComponent<Text>();
	}

	void Update() {
		if (StatsManager.instance.DistanceTraveled != lastValue) {
			lastValue = StatsManager.instance.DistanceTraveled;
			display.text = lastValue.ToString("n0");
		}
	}
}
