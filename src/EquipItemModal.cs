/*
 * Drives the equip screen. Each time it opens, it rebuilds the item grid from
 * InventoryManager.AllItems, clears pending choices and listens for item clicks. A clicked
 * unlocked item is queued by type, a locked item with a product ID gets a buy button, and other
 * locked items show where they are found. Save, or Fire1, equips the queued items and then either
 * unpauses the game or advances the tutorial. Help appears only when GameManager.ShowHelp is set.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class EquipItemModal : MonoBehaviour {
	private PlayerItem pickup;
	
	[SerializeField] private Image pickupImage;
	[SerializeField] private Text pickupName;
	[SerializeField] private Text pickupDesc;
	[SerializeField] private GameObject pickupLocked;
	[SerializeField] private Text pickupDistance;
	[SerializeField] private Button equipButton;
	[SerializeField] private Button cancelButton;
	[SerializeField] private GameObject shootSlot;
	[SerializeField] private GameObject dropSlot;
	[SerializeField] private GameObject selectedItem;

	[SerializeField] private GameObject itemGrid;
	[SerializeField] private GameObject itemPrefab;

	[SerializeField] private GameObject equipArrow;
	[SerializeField] private GameObject itemArrow;
	[SerializeField] private GameObject buyArrow;
	[SerializeField] private GameObject helpBox;
	[SerializeField] private Text helpText;

	/// <summary>
	/// Holds one pending choice per slot kind. Clicking several unlocked items of one kind keeps
	/// only the last, while choices of different kinds are all equipped together.
	/// </summary>
	private PlayerItem shootItem;
	private PlayerItem dropItem;
	private PlayerItem upgradeItem;
	
	void Awake() {        
        equipButton.onClick.AddListener(equipButtonClicked);
        cancelButton.onClick.AddListener(cancelButtonClicked);
    }
    
    void OnEnable() {
        selectedItem.SetActive(false);
        equipButton.interactable = false;
        shootItem = null;
        dropItem = null;
        upgradeItem = null;

        // Paired with the removal in OnDisable, so a hidden modal stops reacting to clicks and
        // handlers don't pile up across openings.
        InventoryEvents.OnClickItem += setSelectedItem;
		EconomyEvents.ClearBuyButton();
		
		// Old cells are cleared first so that reopening doesn't duplicate the grid. Destroy takes
		// effect at the end of the frame, after the new cells are added.
		foreach (Transform child in itemGrid.transform) {
			Destroy(child.gameObject);
		}		

		if (InventoryManager.instance != null) {
			foreach (PlayerItem item in InventoryManager.instance.AllItems) {
				GameObject newChild = Instantiate(itemPrefab);
				newChild.transform.SetParent(itemGrid.transform, false);
				newChild.BroadcastMessage("SetItem", item);
			}
		}

		displayItemHelp();
	}

    void OnDisable() {
        InventoryEvents.OnClickItem -= setSelectedItem;
    }

	void Update() {
		// Fire1 works as a shortcut for Save whenever the modal is active, even with nothing
		// queued.
		if (Input.GetButtonDown("Fire1")) {
			equipButtonClicked();
		}
	}	

	private void hideHelp() {
		helpBox.SetActive(false);
		itemArrow.SetActive(false);
		equipArrow.SetActive(false);
		buyArrow.SetActive(false);
	}

	private void displayItemHelp() {
		hideHelp();
				
		if(GameManager.ShowHelp) {
			itemArrow.SetActive(true);
			helpBox.SetActive(true);
			helpText.text = "Click an item to see more details!";	
		}
	}

	void displayEquipHelp() {
		hideHelp();

        if(GameManager.ShowHelp) {
		    equipArrow.SetActive(true);
		    helpBox.SetActive(true);
			helpText.text = "Click Save to use that item!";
        }
	}

	void displayBuyHelp() {
		hideHelp();

		if(GameManager.ShowHelp) {
			buyArrow.SetActive(true);
			helpBox.SetActive(true);
			helpText.text = "Click to buy or earn some Greenbacks!";
		}
	}

	void displayFindHelp() {
		hideHelp();

        if(GameManager.ShowHelp) {
		    helpBox.SetActive(true);
			helpText.text = "This item can be found in the office!";
        }
	}


	/// <summary>
	/// Goes through the shared click event, so a found item is shown exactly as if its grid cell
	/// had been clicked.
	/// </summary>
	public void SetFoundItem(PlayerItem item) {
		// set the item to be displayed
		InventoryEvents.ClickItem(item);
	}

    private void setSelectedItem(PlayerItem item) {
		selectedItem.SetActive(true);

		pickupImage.sprite = item.sprite;
		pickupName.text = item.itemName;
		pickupDesc.text = item.description;
		// The lock badge shows only for locked items whose unlock level is above zero. The
		// distance text comes from that level either way.
		pickupLocked.SetActive(InventoryManager.instance.LockedItems.Contains(item) && item.unlockLevel > 0);
		pickupDistance.text = StatsManager.GetLevelDistance(item.unlockLevel).ToString("n0");

		hideHelp();
		EconomyEvents.ClearBuyButton();

		if (!InventoryManager.instance.LockedItems.Contains(item)) {
			equipButton.interactable = true;

			if (item.type == ItemType.Shoot) {
				shootItem = item;
			} else if (item.type == ItemType.Upgrade) {
				upgradeItem = item;
			} else {
				dropItem = item;
			}

			displayEquipHelp();
		} else if (!string.IsNullOrEmpty(item.productID)) {			
			EconomyEvents.BuyButtonForItem(item);
			displayBuyHelp();
		} else {
			displayFindHelp();
		}
	}

	private void equipButtonClicked() {
		if (shootItem != null) { InventoryEvents.EquipItem(shootItem); }
		if (dropItem != null) { InventoryEvents.EquipItem(dropItem); }
		if (upgradeItem != null) { InventoryEvents.EquipItem(upgradeItem); }

		// In the tutorial, Save advances the tutorial step instead of unpausing or logging.
		if (!GameManager.InTutorial) {
			GameEvents.PauseGame(false);
			GameAnalytics.NewDesignEvent("Equip:Save");
		} else {
			TutorialEvents.NextStep();
		}
	}

	/// <summary>
	/// Queued choices are not cleared here; OnEnable resets them the next time the modal opens.
	/// During the tutorial, cancel does nothing.
	/// </summary>
	private void cancelButtonClicked() {
		if (!GameManager.InTutorial) {
			GameEvents.PauseGame(false);
			GameAnalytics.NewDesignEvent("Equip:Cancel");
		}
	}
}
