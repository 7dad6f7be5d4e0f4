/*
 * Keeps the shoot and drop equipment slots in step with the inventory. A single instance is kept
 * in the static field, and at Start it asks InventoryManager for the equipped item of each type,
 * then either equips it into its slot or clears the slot, so InventoryManager.instance has to
 * exist before Start runs. Equipping raises InventoryEvents.EquipItem, sends EquipItem to the
 * slot's objects and then saves stats, so every equip, including those at Start, triggers a save.
 */
using UnityEngine;

public class EquipManager : MonoBehaviour {

    public static EquipManager instance = null;

    [SerializeField]
    private Transform errorParent;
    [SerializeField]
    private GameObject errorMessagePrefab;

    [SerializeField]
    private GameObject dropSlot;
    [SerializeField]
    private GameObject shootSlot;

    /// <summary>
    /// Later copies of this component destroy their whole GameObject, leaving the first one
    /// registered in instance.
    /// </summary>
    void Awake()
    {
        //singleton
        if(instance == null) {
            instance = this;
        } else if(instance != this) {
            Destroy(gameObject);
            return; //need this bc Destroy isn't instant
        }
    }

    void Start()
    {
        //setup default shoot item
        //will be set by player's inventory, when created
        PlayerItem shootItem = InventoryManager.instance.GetEquippedItem(ItemType.Shoot);
        PlayerItem dropItem = InventoryManager.instance.GetEquippedItem(ItemType.Drop);

        if (shootItem != null)
        {
            equip(shootItem, shootSlot);
        }
        else
        {
            clearItem(shootSlot);
        }

        if(dropItem != null) {
            equip(dropItem, dropSlot);
        } else {
            clearItem(dropSlot);
        }
    }

    
    void OnEnable()
    {
       
    }

    void OnDisable()
    {
       
    }

    public void EquipAvailableItem(PlayerItem item)
    {
            // A locked item is refused with an on-screen message instead of being equipped.
            if (InventoryManager.instance.LockedItems.Contains(item)) {
                showError(item.itemName + " is not available!");
            } else {
                equip(item);
            }
    }

    private void showError(string message)
    {
        GameObject go = Instantiate(errorMessagePrefab);
        // Passing false keeps the prefab's local layout under errorParent instead of preserving
        // its world position.
        go.transform.SetParent(errorParent, false);
        go.BroadcastMessage("AddMessage", message);
    }

    private void equip(ItemType type)
    {
        PlayerItem item = InventoryManager.instance.GetEquippedItem(type);
        GameObject slot = getItemSlot(type);
        if (item != null)
        {
            equip(item, slot);
        }
        else
        {
            clearItem(slot);
        }
    }

    private void equip(PlayerItem item, GameObject slot)
    {
        // Equipping is announced through an event, shown in the slot and then saved at once.
        InventoryEvents.EquipItem(item);
        slot.BroadcastMessage("EquipItem", item);

        StatsManager.instance.Save();
    }

    private void equip(PlayerItem item)
    {
        equip(item, getItemSlot(item.type));
    }

    private void clearItem(GameObject slot)
    {
        slot.BroadcastMessage("ClearItem");
    }

    private void clearItem(ItemType type)
    {
        clearItem(getItemSlot(type));
    }

    /// <summary>
    /// Only Shoot maps to the shoot slot; every other ItemType, Drop included, goes to the drop
    /// slot.
    /// </summary>
    private GameObject getItemSlot(ItemType type)
    {
        if (type == ItemType.Shoot)
        {
            return shootSlot;
        }
        else
        {
            return dropSlot;
        }
    }
}
