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
	/// Replaces the cells with a new one for every item each time the loaded event fires.
	/// </summary>
	private void showInventory() {
		foreach (Transform cell in transform) {
			Destroy(cell.gameObject);
		}
		List<PlayerItem> allItems = InventoryManager.instance.AllItems;
		foreach (PlayerItem item in allItems){
			GameObject newWeapon = Instantiate(weaponPrefab);
			// Broadcasts before parenting, so the prefab's own components get the item before
			// layout runs.
			newWeapon.BroadcastMessage("AddItem", item);
			newWeapon.transform.SetParent(transform);

			Utils.SetZeroPosition(newWeapon);
		}
	}
}
