/*
 * Tracks which items the player owns, which are still locked and how much ammo each holds, fills
 * one equipped item per ItemType, and chooses pickups to spawn. Awake loads every item and the
 * standard and rare packages from Resources. Start splits items into owned and locked from the
 * StatsManager save data and equips the saved Drop and Shoot items. equipItem(type) only raises
 * InventoryEvents.EquipItem; the slot itself is filled by equipItem(item), which is subscribed to
 * OnEquipItem and also seeds default ammo and rebuilds the pickup lists. A polling coroutine
 * queues locked items that reach their unlock level, and GetNewEquipment hands them out.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryManager : MonoBehaviour {

	/// <summary>
	/// Unlike GameManager, this singleton is not kept across scene loads.
	/// </summary>
	public static InventoryManager instance = null;

	[SerializeField]
	ItemPackage[] testInventory;

	List<PlayerItem> inventoryItems; //List of currently owned items
	List<PlayerItem> lockedItems; //List of items still locked from player
	List<PlayerItem> unlockedItems; //New Items pending adding to inventory

	Player player;
	List<PlayerItem> allItems; //All available items
	ItemPackage[] availableItems; //All equippable items
	ItemPackage[] rareItems; //All non-equippable
	
	/// <summary>
	/// Holds one item per ItemType; a missing key means that slot has never been equipped.
	/// </summary>
	Dictionary<ItemType, PlayerItem> equipped;
	/// <summary>
	/// An item gets an ammo entry the first time it is equipped or picked up, starting at its
	/// ammoDefault.
	/// </summary>
	Dictionary<PlayerItem, int> inventory;

	List<ItemPackage> availablePickups;
	List<ItemPackage> availableRarePickups;
	/// <summary>
	/// Limits rare pickups to one per level, and levelUp clears it.
	/// </summary>
	bool rareItemSpawned = false;

	public List<PlayerItem> InventoryItems {
		get {
		 return inventoryItems;
		}
	}
	
	public List<PlayerItem> LockedItems {
		get {
		 return lockedItems;
		}
	}

	public List<PlayerItem> AllItems {
		get {
		 return allItems;
		}
	}

	bool canFire {
		get {
			return (player != null && !player.Dead && player.CanFire);
		}
	}

	int ammoMultiplier {
		get {
			PlayerItem upgrade = GetEquippedItem(ItemType.Upgrade);
			// Package ammo is doubled while the equipped Upgrade has the double_ammo_id product,
			// so a 5-round package gives 10; reading this may first try to equip the Upgrade slot
			// from save data.
			if (upgrade && upgrade.productID == "double_ammo_id") {
				return 2;
			}
			return 1;
		}
	}

	void Awake() {
	
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
			return;
		}
		
		PlayerItem[] items = Resources.LoadAll<PlayerItem>("Items/");
		allItems = new List<PlayerItem>(items);

		availableItems = Resources.LoadAll<ItemPackage>("Items Packaged/Standard/");
		rareItems = Resources.LoadAll<ItemPackage>("Items Packaged/Rare/");
		
		inventory = new Dictionary<PlayerItem, int>();
		equipped = new Dictionary<ItemType, PlayerItem>();
		availablePickups = new List<ItemPackage>();
		availableRarePickups = new List<ItemPackage>();

		inventoryItems = new List<PlayerItem>();
		lockedItems = new List<PlayerItem>();
		unlockedItems = new List<PlayerItem>();
		
		unlockWeapon(); //Get free unlock
	}

	// Use this for initialization
	void Start () {
		GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
		if (playerObject != null) {
			player = playerObject.GetComponent<Player>();
		}

		loadInventory();
	}
	
	void OnEnable() {
	 	// OnEnable runs right after Awake, so a duplicate that is being destroyed has no instance
	 	// match and subscribes nothing.
	 	if (instance == this) {
			InventoryEvents.OnPickupPackage += pickupItemPackage;
			InventoryEvents.OnEquipItem += equipItem;
			InventoryEvents.OnBuyItem += addToInventory;

			GameEvents.OnLevelUp += levelUp;
			GameEvents.OnGameOver += gameOver;
		}
	}
	
	void OnDisable() {
		if (instance == this) {
			InventoryEvents.OnPickupPackage -= pickupItemPackage;
			InventoryEvents.OnEquipItem -= equipItem;
			InventoryEvents.OnBuyItem -= addToInventory;

			GameEvents.OnLevelUp -= levelUp;
			GameEvents.OnGameOver -= gameOver;
		}
	}

	public void AddTutorialAmmo() {
		if (GameManager.InTutorial) {
			// Requires an equipped Shoot item; each call adds one round and announces the new
			// count.
			PlayerItem item = equipped[ItemType.Shoot];
			inventory[item] ++;
			InventoryEvents.AmmoChange(item, inventory[item]);
		}
	}

	public bool OutOfAmmo() {
		// Either the equipped Drop or the equipped Shoot item at zero ammo counts as out, and both
		// slot keys must already exist in equipped.
		if (equipped[ItemType.Drop] != null && inventory[equipped[ItemType.Drop]] == 0) {
			return true;
		}
		else if (equipped[ItemType.Shoot] != null && inventory[equipped[ItemType.Shoot]] == 0) {
			return true;
		}

		return false;
	}

	public int GetItemAmmo(PlayerItem item) {
		if (inventory.ContainsKey(item)) {
			return inventory[item];
		}

		// Items never equipped or picked up report their default ammo without creating an entry.
		return item.ammoDefault;
	}

	public PlayerItem GetItemByProductId(string id) {
		foreach (PlayerItem item in allItems) {
			if (item.productID == id) {
				return item;
			}
		}
		return null;
	}

	public PlayerItem GetEquippedItem(ItemType type) {
		// The first lookup of an empty slot tries to equip the saved item for that type and then
		// checks again; null comes back if nothing got equipped.
		if (!equipped.ContainsKey(type)) {
			equipItem(type);
		}
		if (equipped.ContainsKey(type)) {
			return equipped[type];
		}

		return null;
	}

	public bool CanFire(ItemType type) {
		if (equipped.ContainsKey(type)) {
			PlayerItem item = equipped[type];
			// AmmoFired repeats this check, so firing at zero leaves the count at zero.
			return (item != null && inventory[item] > 0);
		}
		return false;
	}

	public void AmmoFired(ItemType type) {
		if (equipped.ContainsKey(type)) {
			PlayerItem item = equipped[type];
			if (item != null && inventory[item] > 0) {
				inventory[item] = inventory[item] - 1;
				InventoryEvents.AmmoChange(item, inventory[item]);
			}
		}
	}
	
	/********************* PRIVATE ****************************/

	void loadInventory() {
		foreach (PlayerItem item in allItems) {
			// With no StatsManager, every item ends up locked.
			if (StatsManager.instance && StatsManager.instance.SaveData.Weapons.Contains(item.itemName)) {
				inventoryItems.Add(item);
			}
			else {
				lockedItems.Add(item);
			}
		}

		// Only the Drop and Shoot slots are restored here; other types such as Upgrade are
		// equipped on their first GetEquippedItem call.
		equipItem(ItemType.Drop);
		equipItem(ItemType.Shoot);
		
		setAvailablePickups();
		
		StartCoroutine(CheckWeaponUnlock());
		
		InventoryEvents.InventoryLoaded();
	}

	void gameOver() {
		// Drops pending unlocks at game over; the polling coroutine queues any item that is still
		// eligible again once time runs.
		unlockedItems = new List<PlayerItem>();
	}	
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so polling stops while timeScale is 0; each pass starts a
	/// new coroutine for the next one.
	/// </summary>
	System.Collections.IEnumerator CheckWeaponUnlock() {
		unlockWeapon();

		yield return new WaitForSeconds(0.5f);

		StartCoroutine(CheckWeaponUnlock());
	}

	void unlockWeapon() {
		foreach (PlayerItem item in LockedItems) {
			//Set an unlocked level in the game
			if (StatsManager.instance != null
			&& StatsManager.instance.Level >= StatsManager.GetSetting(item.ID, item.unlockLevel)
			&& !StatsManager.instance.WeaponsCollected.Contains(item.itemName) 
			&& !unlockedItems.Contains(item)
			&& item.type != ItemType.Upgrade) {
				unlockedItems.Add(item);
			}
		}
	}

	void addToInventory(PlayerItem item) {
		// Duplicates are ignored; a new item leaves both the locked and pending lists, and the
		// pickup lists are rebuilt.
		if (!inventoryItems.Contains(item)) {
			inventoryItems.Add(item);
			lockedItems.Remove(item);
			unlockedItems.Remove(item);
			setAvailablePickups();
		}
	}

	void equipTestPackage(ItemPackage package) {
		pickupItemPackage(package);
		equipItem(package.item);
	}
	
	void equipItem(PlayerItem item) {
		// Replaces whatever item held this type; a first-time item gets ammoDefault and moves into
		// the owned list.
		equipped[item.type] = item;
		if (!inventory.ContainsKey(item)) {
			inventory.Add(item, item.ammoDefault);
			addToInventory(item);
		}
		
		setAvailablePickups();
		InventoryEvents.AmmoChange(item, inventory[item]);
	}

	void equipItem(ItemType type) {
		// StatsManager.instance must exist, and a null or unknown saved name equips nothing.
		string itemName = StatsManager.instance.GetEquippedItem(type);
		if (itemName != null) {
			PlayerItem item = getPlayerItem(itemName);
			if (item != null) {
				InventoryEvents.EquipItem(item);
			}
		}
	}
	
	void pickupItemPackage(ItemPackage package) {
		// A new item is added with its default ammo and announced; a known item gains ammoCount ×
		// ammoMultiplier instead, e.g. 5 × 2 = 10.
		if (!inventory.ContainsKey(package.item)) {
			inventory.Add(package.item, package.item.ammoDefault);
			addToInventory(package.item);
			InventoryEvents.AddItem(package.item);

			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Game:Item:Find:"+package.item.itemName);
		}
		else {
			inventory[package.item]+=(package.ammoCount*ammoMultiplier);
		}
		
		// The ammo change is announced only when the package's item is the one equipped in its
		// slot.
		if (equipped.ContainsKey(package.item.type) && equipped[package.item.type] == package.item) {
			InventoryEvents.AmmoChange(package.item, inventory[package.item]);
		}
	}

	void setAvailablePickups() {
		// Rebuilt from scratch on every equip or inventory change, so items that are not equipped
		// stop dropping.
		availablePickups.Clear();
		availableRarePickups.Clear();
		foreach (ItemPackage package in availableItems) {
			if (isItemEquipped(package.item)) {
				availablePickups.Add(package);
			}
		}	
		
		foreach (ItemPackage package in rareItems) {
			if (isItemEquipped(package.item)) {
				availableRarePickups.Add(package);
			}
		}
	}

	PlayerItem getPlayerItem(string itemName) {
		foreach (PlayerItem item in allItems) {
			if (item.itemName.Equals(itemName)) {
				return item;
			}
		}
		
		return null;
	}

	bool isItemEquipped(PlayerItem item) {
		return equipped.ContainsKey(item.type) && equipped[item.type] == item;
	}

	/******************************* Public **********************/
	
	public ItemPackage GetNewEquipment() {
		// Offers only standard packages whose item is waiting in unlockedItems, and the chosen
		// item leaves the queue so it isn't offered twice.
		List<ItemPackage> packages = new List<ItemPackage>();

		if (unlockedItems.Count > 0) {
			foreach (ItemPackage package in availableItems) {
				if (unlockedItems.Contains(package.item)) {
					packages.Add(package);
				}
			}
		}

		if (packages.Count > 0) {
			// The int overload of Random.Range excludes its upper bound, so the index stays within
			// packages.
			ItemPackage package = packages[UnityEngine.Random.Range(0, packages.Count)];
			unlockedItems.Remove(package.item);

			Debug.Log("Drop new item: "+package.item.itemName);

			return package;
		}

		return null;
	}

	public ItemPackage GetRandomPickup(string tag) {
		// Spawn points tagged "New Equip Spawnpoint" get a newly unlocked item, or null when none
		// is pending.
		if (tag == "New Equip Spawnpoint") {
			return GetNewEquipment();
		}
		else {
			return GetRandomPickup();
		}
	}

	void levelUp(int level) {
		rareItemSpawned = false;
	}

	public ItemPackage GetRandomPickup() {
		// A rare pickup is tried first: with a setting of 10, Range(0,100) below 10 gives a 10%
		// chance, at most once per level. Otherwise a random equipped standard pickup is returned,
		// or null if there is none.
		if (!rareItemSpawned && availableRarePickups.Count > 0 && UnityEngine.Random.Range(0, 100) < StatsManager.GetSetting("rare_pickup_chance", 10)) {

			rareItemSpawned = true;
			return availableRarePickups[UnityEngine.Random.Range(0, availableRarePickups.Count)];
		}

		if (availablePickups.Count > 0) {
			return availablePickups[UnityEngine.Random.Range(0, availablePickups.Count)];
		}
		
		return null;
	}

	/// <summary>
	/// Returns the live list, so callers see later rebuilds.
	/// </summary>
	public List<ItemPackage> GetAvailablePickups() {
		return availablePickups;
	}
}
