/*
 * Draws one layer of the character preview as a UI Image, tied to the single CharacterType given
 * through SetType. It listens to CharacterEvents. ShowItem and ClearItem act only when the type
 * matches, SetColor acts only on the item currently shown, and ChangeAvatar reaches every part. A
 * click on any part broadcasts the opposite facing, so all parts swap between front and alternate
 * sprites together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AvatarPart : MonoBehaviour, IPointerClickHandler {
    private Image avatar;
	private CharacterType type;
	private CharacterItem currentItem;
	private AvatarFacing facing;
	
	void Awake() {
		avatar = GetComponent<Image>();
		// The image starts hidden and white until an item of this type is shown.
		resetAvatar();
	}

	//* Event Listener
	void OnEnable() {
		CharacterEvents.OnClearItem += clearItem;
		CharacterEvents.OnShowItem += showItem;
		CharacterEvents.OnSetColor += setColor;
		CharacterEvents.OnChangeAvatar += changeAvatar;
	}

	void OnDisable() {
		CharacterEvents.OnClearItem -= clearItem;
		CharacterEvents.OnShowItem -= showItem;
		CharacterEvents.OnSetColor -= setColor;
		CharacterEvents.OnChangeAvatar -= changeAvatar;
	}

	//* Clicking on Avatar part
	public void OnPointerClick(PointerEventData eventData) {
		if(facing == AvatarFacing.Front) {
			CharacterEvents.ChangeAvatar(AvatarFacing.Side);
		} else {
			CharacterEvents.ChangeAvatar(AvatarFacing.Front);
		}
	}

	//* Show and Clear Character Items
	void showItem(CharacterItem item) {
		// An item of this type with no Avatar sprite counts as "no choice": the layer is hidden
		// and forgets its item.
		if(item.Type == type && item.Avatar != null) {
            avatar.enabled = true;
			avatar.color = item.Color;
            setAvatarImage(item);
			currentItem = item;
		} else if(item.Type == type) {
			resetAvatar();
			currentItem = null;
		}
	}

	void clearItem(CharacterType t) {
		if(t == type) {
			resetAvatar();
		}
	}

	void setColor(Color color, CharacterItem item) {
		if(currentItem == item && currentItem.CanColor) {
			avatar.color = color;
		}
	}

	void changeAvatar(AvatarFacing facing) {
		this.facing = facing;
		// setAvatarImage ignores a null item, so a part with nothing shown keeps its sprite
		// unchanged.
		setAvatarImage(currentItem);
	}

	void resetAvatar() {
		facing = AvatarFacing.Front;
		avatar.enabled = false;
		avatar.color = Color.white;
	}

	void setAvatarImage(CharacterItem item) {
		if(item != null && item.Avatar != null) {
			if(facing == AvatarFacing.Front) {
                avatar.sprite = item.Avatar;
			} else {
                avatar.sprite = item.AvatarAlt;
			}
		}
	}

	//* Unity Inspector
	public void SetType(CharacterType t) {
		type = t;
	}
}
