/*
 * Mirrors StatsManager's takedown count into this Text with thousands separators, rewriting it
 * only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;


public class TakedownStat : MonoBehaviour {
	private Text display;
	private int lastValue;

	void Start() {
		display = GetComponent<Text>();
		lastValue = 0;
	}

	void Update() {
		if (StatsManager.instance.TakeDownCount != lastValue) {
			lastValue = StatsManager.instance.TakeDownCount;
			display.text = lastValue.ToString("n0");
		}
	}
}
