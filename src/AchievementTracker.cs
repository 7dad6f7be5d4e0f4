/*
 * Serializable per-achievement flag, keyed by ID, that starts unachieved.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AchievementTracker  {
	public string ID;
	public bool Achieved;

	public AchievementTracker(string identifier) {
		ID = identifier;
		Achieved = false;
	}
}
