/*
 * Drives a Rigidbody2D along a path computed by the A* Pathfinding Seeker. Setting Target, or
 * setting Moving to true, requests a new path from the current position. OnPathComplete stores
 * that path and resets the waypoint index, and FixedUpdate then steers toward the current waypoint
 * on each physics step. Setting Moving to false drops the path and zeroes velocity. A failed path
 * asks the parent NPC for its next patrol waypoint.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(Seeker))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Animator))]
public class AI : MonoBehaviour {
	[HideInInspector]
	public float Speed = 2.5f;
	[HideInInspector]
	public Path Path;
	public Vector3 target;
	public bool moving = true;

	private float nextWayPointDistance = 0.5f;
	private Rigidbody2D rb;
	private Animator anim;
	private Seeker seeker;
	private NPC npc;
	private int currentWayPoint;
	
	#region Monobehavior
	void Awake() {
		seeker = GetComponent<Seeker>();
		rb = GetComponent<Rigidbody2D>();
		anim = GetComponent<Animator>();
		npc = GetComponentInParent<NPC>();
	}
	void FixedUpdate() {
		if(Moving && Path != null) {
			move();
		}
	}
	#endregion
	public void GetPath(Vector3 point, OnPathDelegate callback) {
		seeker.StartPath (transform.position, point, callback);
	}

	public bool Moving {
		get {
			return moving;
		}
		set {
			moving = value;
			anim.SetBool("Moving", moving);
			if(moving) {
				StartCoroutine(UpdatePath());
			} else {
				Path = null;
				rb.velocity  = Vector2.zero;
			}
		}
	}
	public Vector3 Target {
		get {
			return target;
		}
		set {
			target = value;
			Moving = true;
		}
	}
	private void move() {
		// Advances to the next waypoint once Utils.CheckDistance passes against
		// nextWayPointDistance. The last index is never passed, so the body keeps heading for the
		// final point until Moving is cleared.
		if(currentWayPoint != Path.vectorPath.Count -1 && Utils.CheckDistance(transform.position, Path.vectorPath[currentWayPoint], nextWayPointDistance)) {
			currentWayPoint++;		
		}
		// The direction is normalized so the body moves at Speed however far away the waypoint is.
		Vector2 movement =(Path.vectorPath[currentWayPoint]-transform.position).normalized;
		rb.velocity = movement*this.Speed;
		animateMovement(movement);
	}
	protected void animateMovement(Vector2 movement) {
		if(anim != null) {
			anim.SetFloat("MoveX", movement.x);
			anim.SetFloat("MoveY", movement.y);
		} 
	}
	IEnumerator UpdatePath() {
		if(! Moving) {
			yield return false;
		}
		seeker.StartPath (transform.position, target, OnPathComplete);
	}
	public void OnPathComplete(Path p) {
		if(!p.error) {
			Path = p;
			currentWayPoint = 0;
		} else {
			Debug.Log ("CUBICLE RUN: Path Error by "+this.gameObject.name+" at "+this.transform.parent.parent.parent.gameObject.name+" "+p.errorLog);
			npc.SetNextPatrolWaypoint();
		}
	}

}
