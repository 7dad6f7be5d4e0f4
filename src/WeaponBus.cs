/*
 * Relays weapon animation events (sound, end of fire, drink, whip and doctor's note) from this
 * child object to the parent Player.
 */
using UnityEngine;

public class WeaponBus : MonoBehaviour {
	private Player player;

	void Start() {
		player = GetComponentInParent<Player>();
	}

	public void PlaySound(ItemType type) {
		player.PlaySound(type);
	}

	public void EndFire(ItemType type) {
		player.EndFire(type);
	}

	public void EndDrink () {
		player.EndDrink();
	}

	public void EndWhip() {
		player.EndWhip();
	}

	public void AfterDoctorsNote() {
		player.AfterDoctorsNote();
	}
}
