/*
 * Fire button for one item type. It stays hidden until an item of that type is known, then shows
 * that item's icon and ammo count. It fires on a click or on its named input button. Each shot
 * tints the button to 60% alpha for a quarter second.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;


public class ItemButton : MonoBehaviour, IPointerClickHandler {
    [SerializeField] private Image button;
    [SerializeField] private Image icon;
    [SerializeField] private ItemType type;
    [SerializeField] private string editorButton;
    [SerializeField] private Text ammoCount;

    private PlayerItem item;
    private Color origColor, clickColor;
    private bool buttonVisible {
        get { return button.gameObject.activeSelf; } 
        set { button.gameObject.SetActive(value); }
    }


    void Awake() {
    	origColor = button.color;
    	clickColor = button.color;
    	clickColor.a = 0.6f;
    	buttonVisible = false;
    }

    void OnEnable() {
        InventoryEvents.OnAmmoChange += changeItem;

		if (InventoryManager.instance != null) {
			item = InventoryManager.instance.GetEquippedItem(type);
		}

        if (item != null && InventoryManager.instance != null) {
            changeItem(item, InventoryManager.instance.GetItemAmmo(item));
        }
    }

    void OnDisable() {
        InventoryEvents.OnAmmoChange -= changeItem;
    }

    void Update() {
        // GetButtonDown is true only on the frame the button is pressed, so holding it doesn't
        // refire.
        if (editorButton != null && Input.GetButtonDown(editorButton)) {
            fireItem();
        } else if (editorButton == null) {
            Debug.LogWarning("editor button not set");
        }		    
    }

    public void OnPointerClick(PointerEventData eventData) {
        fireItem();
    }
    
    private void fireItem() {
		button.color = clickColor;
        GameEvents.FireWeapon(type);
        
        StartCoroutine(ChangeColor());
	}

	private IEnumerator ChangeColor() {
        // WaitForSeconds uses scaled time, so while the time scale is zero the faded color stays
        // until time resumes.
        yield return new WaitForSeconds(0.25f);
		button.color = origColor;
	}

	private void changeItem(PlayerItem item, int count) {
		// Events for other item types are ignored, which lets every ItemButton listen to the same
		// ammo event.
		if (item.type == type) {
			if (!buttonVisible) {
                buttonVisible = true;
            }            
            icon.sprite = item.sprite;
			ammoCount.text = count.ToString();
		}
	}
}
