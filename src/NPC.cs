using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A co-worker: patrols the waypoints of the spawn point it was placed at, chases the player when
/// near and stops when taken down.
/// </summary>
public class NPC : Character {
	[SerializeField]
	private List<Transform> patrolWaypoints;
	/// <summary>
	/// Within this distance of the player it gives chase.
	/// </summary>
	[SerializeField]
	private float chaseDistance = 3f;
	/// <summary>
	/// In the tutorial, this far ahead of the player on its line it is in firing range.
	/// </summary>
	[SerializeField]
	private float fireDistance = 4f;
	private bool inRange;
	private bool passed;
	private int waypoint;
	private AI ai;
	private Transform player;

	protected override void Awake() {
		base.Awake();
		ai = GetComponentInChildren<AI>();
	}

	/// <summary>
	/// The player is found by its script, as coffee retags it; the spawn point's other children are
	/// the waypoints.
	/// </summary>
	void Start() {
		player = FindObjectOfType<Player>().transform;
		foreach(Transform point in transform.parent) {
			if(point != transform) {
				patrolWaypoints.Add(point);
			}
		}
		SetNextPatrolWaypoint();
		StartCoroutine(Watch());
	}

	/// <summary>
	/// Twice a second: near the player it heads for it; otherwise a reached waypoint, or the end
	/// of a chase, sends it on to the next waypoint.
	/// </summary>
	IEnumerator Watch() {
		bool chasing = false;
		while(!dead) {
			bool near = Utils.CheckDistance(Location, player.position, chaseDistance);
			if(near) {
				ai.Target = player.position;
			} else if(chasing || (patrolWaypoints.Count > 0 && Utils.CheckDistance(Location, patrolWaypoints[waypoint].position, 0.5f))) {
				SetNextPatrolWaypoint();
			}
			chasing = near;
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// In the tutorial a co-worker is a target: coming into firing range it asks for a shot, once;
	/// passed while still up, it counts as a miss.
	/// </summary>
	void Update() {
		if(!GameManager.InTutorial || dead || passed) {
			return;
		}
		Vector3 gap = Location - player.position;
		if(gap.x < 0) {
			passed = true;
			TutorialEvents.TargetResult(false);
		} else if(!inRange && gap.x <= fireDistance && Mathf.Abs(gap.y) < col.size.y / 2) {
			inRange = true;
			TutorialEvents.EnemyFire();
		}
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

	/// <summary>
	/// Taken down, it stops where it is; in the tutorial that is a hit.
	/// </summary>
	protected override void death() {
		base.death();
		ai.Moving = false;
		if(GameManager.InTutorial) {
			TutorialEvents.TargetResult(true);
		}
	}
}
