using UnityEngine;
using System.Collections;

/// <summary>
/// The player's character. A co-worker's touch stops it for the continue offer; continuing brings
/// it back running, blinking and safe for a moment; ending the run plays its death animation, and
/// the end of that is game over. It fires the equipped items; their animation events, like the
/// death's, arrive through CharacterBus and WeaponBus.
/// </summary>
public class Player : Character {
	/// <summary>
	/// Seconds the player blinks and can't be touched after a continue.
	/// </summary>
	[SerializeField]
	private float safeTime = 2f;
	private PlayerMovement movement;
	private bool over;
	private bool noteUsed;
	private float nextFire;

	/// <summary>
	/// Alive, in a run or the tutorial, and the last item's cooldown has passed.
	/// </summary>
	public bool CanFire {
		get {
			return !dead && (GameManager.InGame || GameManager.InTutorial) && Time.time >= nextFire;
		}
	}

	protected override void Awake() {
		base.Awake();
		movement = GetComponent<PlayerMovement>();
	}

	void OnEnable() {
		GameEvents.OnContinueGame += continueGame;
		GameEvents.OnEndGame += endGame;
		GameEvents.OnFireWeapon += fire;
	}

	void OnDisable() {
		GameEvents.OnContinueGame -= continueGame;
		GameEvents.OnEndGame -= endGame;
		GameEvents.OnFireWeapon -= fire;
	}

	/// <summary>
	/// A co-worker's touch counts once: the collider stays off until the run goes on. Boosted, the
	/// player takes the co-worker down instead; an equipped Doctor's Note takes the first hit of a
	/// run, playing its animation, at the end of which the player goes on.
	/// </summary>
	protected override void hit(GameObject hitObj) {
		if(hitObj.tag == "npc" && !dead && col.enabled && !movement.Boost) {
			col.enabled = false;
			PlayerItem upgrade = InventoryManager.instance.GetEquippedItem(ItemType.Upgrade);
			if(!noteUsed && upgrade != null && upgrade.productID == "doctors_note_id") {
				noteUsed = true;
				dead = true;
				anim.SetBool(upgrade.animatorProperty, true);
			} else {
				movement.Moving = false;
				GameEvents.PlayerHit();
			}
		}
	}

	/// <summary>
	/// Fires the equipped item of that type while it has ammo: spends one, starts its animation and
	/// puts its prefab at its place from the player (a shot, a whip in hand, a cake dropped behind).
	/// Coffee has none: drinking it boosts the player, who, tagged Weapon, takes co-workers down by
	/// touch until the drink ends.
	/// </summary>
	void fire(ItemType type) {
		if(!CanFire || !InventoryManager.instance.CanFire(type)) {
			return;
		}
		PlayerItem item = InventoryManager.instance.GetEquippedItem(type);
		InventoryManager.instance.AmmoFired(type);
		nextFire = Time.time + item.cooldown;
		anim.SetBool(item.animatorProperty, true);
		if(item.itemPrefab != null) {
			GameObject fired = Instantiate(item.itemPrefab, transform.position + item.spawnLocation, Quaternion.identity);
			fired.GetComponent<Ammo>().Item = item;
			StatsManager.instance.AddWeapon(fired);
			if(fired.GetComponent<Whip>() != null) {
				fired.transform.SetParent(transform);
			}
		} else if(item.productID == "unlock_coffee_id") {
			movement.Boost = true;
			tag = "Weapon";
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

	/// <summary>
	/// The fire or drop animation of the equipped item of that type is over.
	/// </summary>
	public void EndFire(ItemType type) {
		PlayerItem item = InventoryManager.instance.GetEquippedItem(type);
		if(item != null) {
			anim.SetBool(item.animatorProperty, false);
		}
	}

	/// <summary>
	/// The coffee is drunk: its speed boost ends and co-workers take the player down again.
	/// </summary>
	public void EndDrink() {
		anim.SetBool("Drink", false);
		movement.Boost = false;
		tag = "Player";
	}

	/// <summary>
	/// The whip is over: the power cord in hand goes.
	/// </summary>
	public void EndWhip() {
		anim.SetBool("Whip", false);
		foreach(Whip whip in GetComponentsInChildren<Whip>()) {
			whip.EndWhip();
		}
	}

	/// <summary>
	/// The extra life is used: the player is alive and can be touched again.
	/// </summary>
	public void AfterDoctorsNote() {
		anim.SetBool("DoctorsNote", false);
		Dead = false;
		col.enabled = true;
	}
}
