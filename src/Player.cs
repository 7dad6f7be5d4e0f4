using UnityEngine;

/// <summary>
/// The player's character. Its animation events arrive through CharacterBus and WeaponBus.
/// </summary>
public class Player : Character {
	/// <summary>
	/// False while a fire animation runs, until it ends.
	/// </summary>
	public bool CanFire { get; private set; }

	protected override void Awake() {
		base.Awake();
		CanFire = true;
	}

	/// <summary>
	/// The death animation is over: the run stops for the continue offer.
	/// </summary>
	public void AfterDeath() {
		GameEvents.PlayerHit();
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
