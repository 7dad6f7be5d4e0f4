/*
 * Forwards the AfterDeath animation event from this child object to the parent Player.
 */
using UnityEngine;

public class CharacterBus : MonoBehaviour {
	private Player player;

	void Start() {
		player = GetComponentInParent<Player>();
	}

	#region Animation events
	public void AfterDeath() {
		player.AfterDeath();
	}
	#endregion
}
