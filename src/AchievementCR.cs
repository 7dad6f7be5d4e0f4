/*
 * Base asset for an achievement. Subclasses set Tracker.Achieved in CheckAchieved and then call
 * reportAchievement. That raises GameEvents.Achievement and, when signed in to the social
 * platform, also reports 100 percent progress under GooglePlayID.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

[System.Serializable]
public class AchievementCR : ScriptableObject {
	[UniqueIdentifier]
	public string ID;
	public string GooglePlayID;
	public Sprite Image;
	public string Title;
	[TextArea(2, 3)]
	public string Description;
	public int Greenbacks;
	[HideInInspector]
	public AchievementTracker Tracker;
	
	public virtual void CheckAchieved(){}
	protected void reportAchievement() {
		if(GameManager.instance.SocialSignedIn &&
			Tracker.Achieved) {
			GameEvents.Achievement(this, false);
			Social.ReportProgress(GooglePlayID, 100, achievementCallback);
		} else if(Tracker.Achieved) {
			GameEvents.Achievement(this, true);
		}
	}
	void achievementCallback(bool success) {
		Debug.Log("CUBICLE RUN: achieved callback for "+Title+" was "+success);
	}
	/// <summary>
	/// Copies the platform's completed flag into Tracker only when the ids match, and returns the
	/// stored flag either way.
	/// </summary>
	public bool hasAlreadyAchieved(IAchievement achievement) {
		if(achievement.id == GooglePlayID) {
			Tracker.Achieved = achievement.completed;
		}
		return Tracker.Achieved;
	}
}
