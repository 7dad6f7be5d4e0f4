using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A co-worker: taken down by weapons, patrolling its waypoints through its AI.
/// </summary>
public class NPC : Character {
	[SerializeField]
	private List<Transform> patrolWaypoints;
	private int waypoint;
	private AI ai;

	protected override void Awake() {
		base.Awake();
		ai = GetComponentInChildren<AI>();
	}

	/// <summary>
	/// Sends the AI on to the next waypoint; after the last comes the first.
	/// </summary>
	public void SetNextPatrolWaypoint() {
		if(patrolWaypoints.Count > 0) {
			waypoint = (waypoint + 1) % patrolWaypoints.Count;
			ai.Target = patrolWaypoints[waypoint].position;
		}
	}
}
