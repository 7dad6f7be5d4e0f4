/*
 * Asset describing one player item: display text, prefab and sprite, item type, cooldown, unlock
 * level, default ammo, sound, and platform leaderboard and product ids.
 */
using UnityEngine;

public class PlayerItem : ScriptableObject {
	[UniqueIdentifier]
	public string ID;
	public string itemName;
	[TextArea(3,10)]
	public string description;
	public GameObject itemPrefab;
	public string editorButton;
	public string animatorProperty;
	public Sprite sprite;
	public Vector3 spawnLocation;
	public ItemType type;
	public float cooldown;
	public int unlockLevel;
	public int ammoDefault;
	public AudioClip audio;
	public string leaderboardID;
	public string gameCenterBoardID;
	public string productID;
}
