/*
 * Displays one equipped item's icon, name and description. ClearItem hides the icon and empties
 * both texts, leaving the slot blank.
 */
using UnityEngine;
using UnityEngine.UI;


public class WeaponSlot : MonoBehaviour {
	[SerializeField] private Image icon;
	[SerializeField] private Text itemName;
	[SerializeField] private Text itemDesc;

	public void EquipItem(PlayerItem item) {
		icon.gameObject.SetActive(true);
		icon.sprite = item.sprite;

		itemName.text = item.itemName;
		itemDesc.text = item.description;
	}

	public void ClearItem() {
		icon.gameObject.SetActive(false);

		itemName.text = null;
		itemDesc.text = null;
	}

}
