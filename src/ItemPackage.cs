/*
 * Asset pairing a PlayerItem with an ammo count and a pickup sprite.
 */
using UnityEngine;

public class ItemPackage : ScriptableObject {
	public PlayerItem item;
	public int ammoCount;
	public Sprite sprite;
}
