/*
 * Base for characters that die when touched by an object tagged Weapon, through any of the three
 * collision and trigger callbacks. The first such hit records a takedown with StatsManager, sets
 * the Dead animation flag and disables the collider. The dead check stops later hits from counting
 * again.
 */
using UnityEngine;

public class Character : MonoBehaviour 
{
	protected ICharacterAnimation anim;
	protected BoxCollider2D col;
	protected bool dead;
	public bool Dead {
		get {
			return dead;
		}
		set {
			dead = value;
			anim.SetBool("Dead", value);
		}
	}
	public Vector3 Location {
		get {
			return this.transform.position;
		}
	}

	#region Monobehavior
	protected virtual void Awake() {
		anim = GetComponent<ICharacterAnimation>();
		col = GetComponent<BoxCollider2D>();
	}
	#endregion
	protected virtual void death() {
		Dead = true;
		col.enabled = false;
	}

	protected virtual void hit(GameObject hitObj) {
		if(hitObj.tag == "Weapon" && !dead) {
			StatsManager.instance.AddTakeDown(hitObj);
			death();
		}
	}

	public virtual void OnCollisionEnter2D(Collision2D col) {
		hit(col.gameObject);
	}
	public virtual void OnTriggerStay2D(Collider2D col) {
		hit(col.gameObject);
	}
	public virtual void OnTriggerEnter2D(Collider2D col) {
		hit (col.gameObject);
	}
}
