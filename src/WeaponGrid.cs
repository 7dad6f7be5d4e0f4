using System.Collections.Generic;
using UnityEngine;


public class WeaponGrid : MonoBehaviour {
    [SerializeField] private GameObject weaponPrefab;

    void OnEnable() {
        InventoryEvents.OnInventoryLoaded += showInventory;
    }

    void OnDisable() {
        InventoryEvents.OnInventoryLoaded -= showInventory;
    }
	
	/// <summary>
	/// Adds a new cell for every item each time the loaded event fires and never removes the old
	/// cells.
	/// </summary>
	private void showInventory() {
		List<PlayerItem> allItems = InventoryManager.instance.AllItems;
		foreach (PlayerItem item in allItems){
			GameObject newWeapon = (GameObject)Instantiate(weaponPrefab);
			// Broadcasts before parenting, so the prefab's own components get the item before
			// layout runs.
			newWeapon.BroadcastMessage("AddItem", item);
			newWeapon.transform.SetParent(transform);

			Utils.SetZeroPosition(newWeapon);
		}
	}
}
