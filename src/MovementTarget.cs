/*
 * Acts as a tutorial movement target. It reports success when the object tagged Player touches it,
 * and failure once the player moves past its x position without touching it; in both cases it then
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class MovementTarget : MonoBehaviour {
	private Transform player;
	private CircleCollider2D coll;
	private bool hit;

	private void Awake() {
		coll = GetComponent<CircleCollider2D> ();

		GameObject play = GameObject.FindGameObjectWithTag ("Player");
		if (play) {
			player = play.transform;
		}
	}

	private void Start() {
		StartCoroutine (WatchPlayer ());
	}

	private void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "Player") {
			TutorialEvents.TargetResult (true);
			hit = true;
			Destroy (gameObject);
		}
	}

	private IEnumerator WatchPlayer () {
		yield return new WaitForSeconds (0.1f);
		// The hit flag stops a second result from being reported.
		if (player.position.x > transform.position.x && !hit) {
			TutorialEvents.TargetResult (false);
			hit = true;
			Destroy (gameObject);
		}
		StartCoroutine (WatchPlayer ());
	}
}
