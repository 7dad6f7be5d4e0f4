using UnityEngine;

/// <summary>
/// A fired or dropped weapon; Item is the player item it was fired as.
/// </summary>
public class Ammo : MonoBehaviour {
	[HideInInspector]
	public PlayerItem Item;
}
