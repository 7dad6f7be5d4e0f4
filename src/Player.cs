using UnityEngine;
using System.Collections;

/// <summary>
/// The player's character. A co-worker's touch stops it for the continue offer; continuing brings
/// it back running, blinking and safe for a moment; ending the run plays its death animation, and
/// the end of that is game over. Its animation events arrive through CharacterBus and WeaponBus.
/// </summary>
public class Player : Character {
	/// <summary>
	/// Seconds the player blinks and can't be touched after a continue.
	/// </summary>
	[SerializeField]
	private float safeTime = 2f;
	private PlayerMovement movement;
	private bool over;

	/// <summary>
	/// False while a fire animation runs, until it ends.
	/// </summary>
	public bool CanFire { get; private set; }

	protected override void Awake() {
		base.Awake();
		movement = GetComponent<PlayerMovement>();
		CanFire = true;
	}

	void OnEnable() {
		GameEvents.OnContinueGame += continueGame;
		GameEvents.OnEndGame += endGame;
	}

	void OnDisable() {
		GameEvents.OnContinueGame -= continueGame;
		GameEvents.OnEndGame -= endGame;
	}

	/// <summary>
	/// A co-worker's touch counts once: the collider stays off until the run goes on.
	/// </summary>
	protected override void hit(GameObject hitObj) {
		if(hitObj.tag == "npc" && !dead && col.enabled) {
			col.enabled = false;
			movement.Moving = false;
			GameEvents.PlayerHit();
		}
	}

	void continueGame() {
		movement.Moving = true;
		BroadcastMessage("BlinkSprite", safeTime, SendMessageOptions.DontRequireReceiver);
		StartCoroutine(Touchable());
	}

	IEnumerator Touchable() {
		yield return new WaitForSeconds(safeTime);
		col.enabled = true;
	}

	void endGame() {
		movement.Death();
		death();
	}

	/// <summary>
	/// The death animation is over: game over. Each outfit layer's animator sends it; the first
	/// counts.
	/// </summary>
	public void AfterDeath() {
		if(dead && !over) {
			over = true;
			GameEvents.GameOver();
		}
	}

	/// <summary>
	/// Plays the equipped item's sound unless sound effects are muted.
	/// </summary>
	public void PlaySound(ItemType type) {
		PlayerItem item = InventoryManager.instance.GetEquippedItem(type);
		AudioSource source = GetComponent<AudioSource>();
		if(!GameManager.MuteFX && item != null && item.audio != null && source != null) {
			source.PlayOneShot(item.audio);
		}
	}

	public void EndFire(ItemType type) {
		CanFire = true;
	}

	/// <summary>
	/// The coffee is drunk: its speed boost ends.
	/// </summary>
	public void EndDrink() {
		GetComponent<PlayerMovement>().Boost = false;
		CanFire = true;
	}

	public void EndWhip() {
		CanFire = true;
	}

	/// <summary>
	/// The extra life is used: the player is alive and can be touched again.
	/// </summary>
	public void AfterDoctorsNote() {
		Dead = false;
		col.enabled = true;
	}
}
