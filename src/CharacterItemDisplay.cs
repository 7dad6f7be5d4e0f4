/*
 * Fills one tile in the options grid from a CharacterItem. A click raises ChooseLocked for a
 * locked item and ChooseItem otherwise. The lock overlay starts from IsLocked and is hidden when
 * an Unlock event names this same item.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CharacterItemDisplay : MonoBehaviour, IPointerClickHandler {
	[SerializeField] private Image icon;
	[SerializeField] private Text name;
	[SerializeField] private GameObject locked;
	[SerializeField] private Sprite clearIcon;
	[SerializeField] private Color clearColor;
	private CharacterItem item;

	void Awake() {

	}

	//* Event Listener
	void OnEnable() {
		CharacterEvents.OnUnlock += unlockItem;
	}

	void OnDisable() {
		CharacterEvents.OnUnlock -= unlockItem;
	}

	//* Clicking on the item
	public void OnPointerClick(PointerEventData eventData) {
		if(item.IsLocked) {
			CharacterEvents.ChooseLocked(item);
		} else {
			CharacterEvents.ChooseItem(item);
		}
	}

	//* Item Events
	void unlockItem(CharacterItem item) {
		if(this.item == item) {
			locked.SetActive(false);
		}
	}

	//* Unity Inspector
	public void SetItem(CharacterItem clothing) {
		item = clothing;
		// Body items show no name text.
		name.text = clothing.Type == CharacterType.Body ? null : clothing.Name;
		locked.SetActive(clothing.IsLocked);

		if(clothing.Icon != null) {
			icon.sprite = clothing.Icon;
			icon.color = clothing.Color;
		} else {
			// An item with no Icon shows the clear-choice sprite in clearColor at half scale.
			icon.sprite = clearIcon;
			icon.color = clearColor;
			icon.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}
	}
}
