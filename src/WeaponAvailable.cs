/*
 * Grid cell for one inventory item. AddItem shows the item's sprite and a locked label when the
 * item is locked, and a click asks EquipManager to equip it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class WeaponAvailable : MonoBehaviour, IPointerClickHandler {
	[SerializeField] GameObject lockedText;

	private PlayerItem item;

	public void AddItem(PlayerItem weapon) {
		item = weapon;
		Image image = GetComponent<Image>();
		image.sprite = item.sprite;

		lockedText.SetActive(InventoryManager.instance.LockedItems.Contains(item));
	}

	 public void OnPointerClick(PointerEventData eventData) {
	 	EquipManager.instance.EquipAvailableItem(item);
	 }
  }
