/*
 * Wires a serialized button so that each click asks SoomlaStore to refresh the inventory.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class RestoreItems : MonoBehaviour {
    [SerializeField]
    private Button restoreButton;
    
    private void Awake() {
        restoreButton.onClick.AddListener(restoreButtonClicked);
    }

    private void restoreButtonClicked() {
        SoomlaStore.RefreshInventory();
    }
}
