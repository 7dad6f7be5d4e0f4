/*
 * Base condition asset; subclasses compare a statistic against achievedCount.
 */
using UnityEngine;

[System.Serializable]
public class Property : ScriptableObject {
	[SerializeField]
	protected int achievedCount;
	protected bool achieved = false;

	public virtual bool CheckAchieved() {
		return achieved;
	}
}
