/*
 * Keeps the player's saved progress and per-run stats in one object that survives scene loads.
 * Awake loads the binary save file, subscribes to game, inventory, store, character and tutorial
 * events, and loads the achievement assets. Most handlers change the save data and write it back
 * straight away. During a run, a coroutine turns distance travelled into a level and raises
 * level-up events. Game over folds the run's distance and takedowns into totals and bests, reports
 * scores when signed in, and saves. Remote settings are fetched on Start and read through typed
 * static GetSetting helpers that fall back to a default.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine.SocialPlatforms;
using Soomla.Store;

public class StatsManager : MonoBehaviour {

    /// <summary>
    /// The single live instance; any later StatsManager destroys its own object in Awake.
    /// </summary>
    public static StatsManager instance;
    public bool TutorialRepeat;
    private AchievementCR[] achievements;
    [SerializeField]
	private string gameTakedownsBoard;
    [SerializeField]
    private string gameDistanceBoard;

    /// <summary>
    /// Per-run counts by item name, reset by initStats; weaponTakedownsTotal holds lifetime counts
    /// loaded from the save and written back at game over.
    /// </summary>
    private Dictionary<string, int> weaponTakedowns;
    private Dictionary<string, int> weaponTakedownsTotal;

    public AchievementCR[] Achievements {
        get { return achievements; }
    }
    /// <summary>
    /// Achievements raised since the achievements view last closed.
    /// </summary>
    public List<AchievementCR> AchievementsUnreported { get; private set; }

    private SaveData saveDataStore;
    public SaveData SaveData {
        get { return saveDataStore; }
    }
    public SavedBuild CharacterBuild {
        get { return saveDataStore.CharacterBuild; }
    }

    /// <summary>
    /// Distance per level; WatchLevel computes level as ceil(distance / 96), with a minimum of 1.
    /// </summary>
    private static float levelDistance = 96.0f;
    public int Level { get; private set; }

    public List<string> WeaponsCollected {
        get { return saveDataStore.Weapons; }
    }
    
	private Transform player;
    private float startPoint;
    public int DistanceTraveled {
        get {
            if (player) {
                // Rounded up, so 10.2 units past the start counts as 11; 0 while no player has
                // been found, e.g. before the first run.
                return Mathf.CeilToInt(player.position.x - startPoint);
            }
            return 0;
        }
    }
    public int TotalRuns {
        get { return saveDataStore.TotalRuns; }
    }
    public int DistanceTotalTraveled { get; private set; }
    public int DistanceBest { get; private set; }
    public bool DistanceBestAchieved {
        // Strictly greater, so matching the best is not a new best.
        get { return DistanceTraveled > DistanceBest; }
    }

    public int TakeDownCount { get; private set; }
    public int TakeDownTotalCount { get; private set; }
    public int TakeDownBest { get; private set; }
    public bool TakeDownBestAchieved {
        get { return TakeDownCount > TakeDownBest; }
    }

    public bool CanShowAd {
        get { return SaveData.CanShowAd(); }
    }

    public bool AdShown {
        set {
            // Assigning any value records an ad view, with a delay from ad_view_delay_min (default
            // 20), and saves.
            double minutes = StatsManager.GetSetting("ad_view_delay_min", 20);
            SaveData.AdShown(minutes);
            Save();
        }
    }

	/// <summary>
	/// The return stops a duplicate from loading the save or subscribing to events before it is
	/// destroyed.
	/// </summary>
	private void Awake () {
        
        if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
        }
        else if (instance != this) {
			Destroy(gameObject);
			return;
		}

        // Must come before initStats, which reads totals and bests from the loaded save.
        LoadSave();

        InventoryEvents.OnAddItem += addItem;
        InventoryEvents.OnEquipItem += equipItem;
        
        GameEvents.OnGameOver += gameOver;
        GameEvents.OnGameLive += gameStart;
        GameEvents.OnSocialSignIn += startAchievements;
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		
        GameEvents.OnAchievement += logAchievement;
        GameEvents.OnCloseAchievements += afterShowAchievements;
        CharacterEvents.OnSave += saveCharacterBuild;
        GameEvents.OnUnlockReward += unlockReward;
        GameEvents.OnUnlockRewardItem += unlockReward;
        TutorialEvents.OnTutorialStart += tutorialStarted;
        TutorialEvents.OnTutorialEnd += tutorialEnded;

        // Trackers are attached to these later, once the social sign-in result arrives.
        achievements = Resources.LoadAll<AchievementCR>("Achievements/");
        initStats();
        AchievementsUnreported = new List<AchievementCR>();
	}

    /// <summary>
    /// The build is stored as the default character build and written to disk.
    /// </summary>
    private void saveCharacterBuild(Dictionary<CharacterType, CharacterItem> build) {
        CharacterBuild.SetDefault(build);
        Save();
    }

    private void Start() {
        StartCoroutine(GetSettings());
    }
    /// <summary>
    /// A duplicate destroyed in Awake also runs this; removing a handler that was never added does
    /// nothing.
    /// </summary>
    void OnDisable() {
		InventoryEvents.OnAddItem -= addItem;
        InventoryEvents.OnEquipItem -= equipItem;
        GameEvents.OnGameOver -= gameOver;
        GameEvents.OnGameLive -= gameStart;
        GameEvents.OnSocialSignIn -= startAchievements;
        StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
		GameEvents.OnAchievement -= logAchievement;
        GameEvents.OnCloseAchievements -= afterShowAchievements;
        CharacterEvents.OnSave -= saveCharacterBuild;
        GameEvents.OnUnlockReward -= unlockReward;
        GameEvents.OnUnlockRewardItem -= unlockReward;
        TutorialEvents.OnTutorialStart -= tutorialStarted;
        TutorialEvents.OnTutorialEnd -= tutorialEnded;
	}

    /// <summary>
    /// Fetches the settings list once, from a different host in debug builds, and stores each name
    /// and value in the save data. Nothing is written to disk here, so they reach the file only
    /// when a later Save runs.
    /// </summary>
    IEnumerator GetSettings() {
        var root = "https://settings.example";
        if (Debug.isDebugBuild) {
            root = "http://settings-beta.example";
        }
        var loc = new WWW(root + "/games/settings/cubicle");
        yield return loc;
        // A failed request (offline) or an empty answer changes no setting.
        if (!String.IsNullOrEmpty(loc.error)) {
            yield break;
        }

        SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse(loc.text);
        if (json == null) {
            yield break;
        }

        // Expects a settings array whose objects have name and value fields.
        for (int i=0; i < json["settings"].Count; i++) {
            var obj = json["settings"][i].AsObject;
            SaveData.AddSetting(obj["name"], obj["value"]);
        }
    }

    /// <summary>
    /// Distance at which a level begins, rounded to the nearest hundred: level 3 gives 3 × 96 / 100
    /// = 2.88, which rounds to 3, giving 300.
    /// </summary>
    public static int GetLevelDistance(int lev) {
        return (int)Math.Round(lev * levelDistance / 100.0f) * 100;
    }

    /// <summary>
    /// Stored as an integer; only 1 reads as true, and a missing or unparsable value gives the
    /// default.
    /// </summary>
    public static bool GetSetting(string key, bool def) {
        return GetSetting(key, (def ? 1 : 0)) == 1;
    }
    /// <summary>
    /// The default is used when there is no manager yet, no such setting, or a value that isn't a
    /// whole number.
    /// </summary>
    public static int GetSetting(string key, int def) {
        if (instance != null) {
            SaveData.Setting setting = instance.SaveData.GetSetting(key);
            if (setting != null) {
                try {
                    return Int32.Parse(setting.Value);
                }
                catch (FormatException) {
                    return def;
                }
            }
        }
        return def;
    }
    public static float GetSetting(string key, float def) {
        if (instance != null) {
            SaveData.Setting setting = instance.SaveData.GetSetting(key);
            if (setting != null) {
                try {
                    // Parsed with the invariant culture, so "1.5" reads the same whatever the
                    // device locale.
                    return Single.Parse(setting.Value, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException) {
                    return def;
                }
            }
        }
        return def;
    }
    public static string GetSetting(string key, string def) {
        if (instance != null) {
            SaveData.Setting setting = instance.SaveData.GetSetting(key);
            if (setting != null) {
                return setting.Value;
            }
        }
        return def;
    }

    /// <summary>
    /// Runs in Awake and at every game start: resets the run counts and reloads lifetime totals,
    /// bests and weapon totals from the save.
    /// </summary>
    private void initStats() {
        weaponTakedowns = new Dictionary<string, int>();
      
        DistanceTotalTraveled = saveDataStore.DistanceTotal;
        DistanceBest = saveDataStore.DistanceBest;
      
        TakeDownCount = 0;
        TakeDownTotalCount = saveDataStore.TakedownsTotal;
        TakeDownBest = saveDataStore.TakedownsBest;

        weaponTakedownsTotal = saveDataStore.GetWeaponTakedowns();
    }

    /// <summary>
    /// A successful sign-in loads remote achievement states first; otherwise only the local
    /// trackers are attached.
    /// </summary>
    private void startAchievements(bool success) {
        if (success){
            Social.LoadAchievements(setupAchievements);
        }
        else {
            setupAchievements();
        }
    }
    /// <summary>
    /// Attaches each saved tracker, and where a remote achievement has the same GooglePlayID,
    /// passes its state to hasAlreadyAchieved.
    /// </summary>
    private void setupAchievements(IAchievement[] remote) {
        Dictionary<string, IAchievement> dict = new Dictionary<string, IAchievement>();
        foreach (var remoteAchieve in remote) {
            dict.Add(remoteAchieve.id, remoteAchieve);
        }

        foreach (AchievementCR achievement in achievements) {
            achievement.Tracker = saveDataStore.GetAchievementTracker(achievement);
            if (dict.ContainsKey(achievement.GooglePlayID)) {
                achievement.hasAlreadyAchieved(dict[achievement.GooglePlayID]);
            }
        }
        StartCoroutine(CheckAchievements());
    }
    private void setupAchievements() {
        foreach (AchievementCR achievement in achievements) {
            achievement.Tracker = saveDataStore.GetAchievementTracker(achievement);
        }
        StartCoroutine(CheckAchievements());
    }
    
    /// <summary>
    /// Lets each achievement check itself, then repeats once a second by starting itself again.
    /// </summary>
    private IEnumerator CheckAchievements() {
        foreach (AchievementCR achievement in achievements) {
            achievement.CheckAchieved();
        }

        yield return new WaitForSeconds(1.0f);
        StartCoroutine(CheckAchievements());
    }
    /// <summary>
    /// Queues every raised achievement, whatever display says, until afterShowAchievements clears
    /// the list.
    /// </summary>
    private void logAchievement(AchievementCR achievement, bool display) {
        AchievementsUnreported.Add(achievement);
    }
    private void afterShowAchievements() {
        AchievementsUnreported.Clear();
    }
    /// <summary>
    /// The start point is the player's x when the game goes live. WatchLevel is started by name
    /// because StopCoroutine with a string only stops coroutines started that way.
    /// </summary>
    private void gameStart() {
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        if (playerObject != null) {
            player = playerObject.transform;
            startPoint = player.position.x;
        }
        initStats();
        Level = 1;
        StartCoroutine("WatchLevel");
    }
    /// <summary>
    /// Bests are compared with the saved best before it is overwritten; e.g. a best of 500 and a
    /// run of 620 make the best 620 and add 620 to the total.
    /// </summary>
    private void gameOver() {
        StopCoroutine("WatchLevel");
        
        saveDataStore.DistanceTotal += DistanceTraveled;
        saveDataStore.TakedownsTotal += TakeDownCount;
        
        if (DistanceBestAchieved) {
            saveDataStore.DistanceBest = DistanceTraveled;
        }
        if (TakeDownBestAchieved) {
            saveDataStore.TakedownsBest = TakeDownCount;
        }

        saveDataStore.TotalRuns++;

        saveDataStore.SetWeaponTakedowns(weaponTakedownsTotal);

        // Scores go to the platform only when signed in; each item with a leaderboard id and a
        // lifetime count reports that count.
        if (GameManager.instance.SocialSignedIn) {
            Social.ReportScore(DistanceTraveled, gameDistanceBoard, delegate (bool success) {
                Debug.Log("CUBICLE RUN: reporting game distance " + success);
            });
            Social.ReportScore(TakeDownCount, gameTakedownsBoard, delegate (bool success) {
                Debug.Log("CUBICLE RUN: reporting game takedowns " + success);
            });

            foreach (PlayerItem item in InventoryManager.instance.AllItems) {
                if ((item.leaderboardID != String.Empty) && (weaponTakedownsTotal.ContainsKey(item.itemName))) {
                    Social.ReportScore(weaponTakedownsTotal[item.itemName], item.leaderboardID, delegate (bool success) {
                        Debug.Log("CUBICLE RUN: reporting item takedowns " + success);
                    });
                }
            }           
        }

        Save();
        // Level stays 0 until gameStart or tutorialStarted sets it to 1.
        Level = 0;
    }

    private IEnumerator WatchLevel() {
        // Float division keeps the fraction: at distance 200, 200 / 96 ≈ 2.08 rounds up to level
        // 3. At or behind the start, Max keeps level 1. LevelUp fires only when the value changes.
        int calculatedLevel = Mathf.Max(1, Mathf.CeilToInt(DistanceTraveled / levelDistance));
        if (Level != calculatedLevel) {
            Level = calculatedLevel;
            GameEvents.LevelUp(Level);
        }
        yield return new WaitForSeconds(0.25f);
        StartCoroutine("WatchLevel");
    }

    private void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
        // A positive balance counts as owned, zero or less as not owned.
        if (balance > 0) {
            addIAP(good);
        }
        else {
            removeIAP(good);
        }
    }

    /// <summary>
    /// Records the purchase id once, then grants the matching inventory item, equipped if nothing
    /// of its type is equipped yet and otherwise only added, or unlocks the matching character
    /// item. The inventory is searched first, so an id found in both only affects the inventory
    /// item.
    /// </summary>
    private void addIAP(PurchasableVirtualItem pvi) {
        
        if (!PurchasedIAP(pvi.ItemId)) {
            saveDataStore.PurchasedIAP.Add(pvi.ItemId);
        }
        
        PlayerItem item = InventoryManager.instance.AllItems.Find( delegate (PlayerItem it) {
            return it.productID == pvi.ItemId;
        } );
        CharacterItem cItem = CharacterBuild.GetItemById(pvi.ItemId);

        if (item != null) {
            if (InventoryManager.instance.GetEquippedItem(item.type) == null) {
                saveDataStore.EquipItem(item);
            }
            else {
                saveDataStore.AddItem(item);
            }
            InventoryEvents.BuyItem(item);
        }
        else if (cItem != null) {
            CharacterBuild.UnlockItem(cItem);
            CharacterEvents.Unlock(cItem);
        }
        Save();
    }

    /// <summary>
    /// Undoes addIAP: drops the purchase id, then removes the inventory item or relocks the
    /// character item, and saves.
    /// </summary>
    private void removeIAP(PurchasableVirtualItem pvi) {
        
        if (PurchasedIAP(pvi.ItemId)) {
            saveDataStore.PurchasedIAP.Remove(pvi.ItemId);
        }

        PlayerItem item = InventoryManager.instance.AllItems.Find(delegate(PlayerItem it) {
            return it.productID == pvi.ItemId;
        } );
        CharacterItem cItem = CharacterBuild.GetItemById(pvi.ItemId);
        if (item) {
            saveDataStore.RemoveItem(item);
        }
        else if (cItem != null){
            CharacterBuild.LockItem(cItem);
        }
        Save();
    }

    private void addItem(PlayerItem item) {
        saveDataStore.AddItem(item);
    }

    /// <summary>
    /// Creates the list when the save has none; addIAP calls this before its Add, so that Add has a
    /// list.
    /// </summary>
    public bool PurchasedIAP(string id) {
        if (saveDataStore.PurchasedIAP != null) {
            return saveDataStore.PurchasedIAP.Contains(id);
        }
        saveDataStore.PurchasedIAP = new List<string>();
        return false;
    }

    private void equipItem(PlayerItem item) {
        saveDataStore.EquipItem(item);
    }

    /// <summary>
    /// The saved equipped name for the drop, shoot or upgrade slot; null for any other type.
    /// </summary>
    public string GetEquippedItem(ItemType type) {
        if (type == ItemType.Drop) {
            return saveDataStore.DropEquipped;
        }
        else if (type == ItemType.Shoot) {
            return saveDataStore.ShootEquipped;
        }
        else if (type == ItemType.Upgrade) {
            return saveDataStore.UpgradeEquipped;
        }
        return null;
    }

    public int GetTotalWeaponTakedowns(string weaponName) {
        if (weaponTakedownsTotal.ContainsKey(weaponName)) {
            return weaponTakedownsTotal[weaponName];
        }
        return 0;
    }

    public int GetWeaponTakedowns(string weaponName) {
        if (weaponTakedowns.ContainsKey(weaponName)) {
            return weaponTakedowns[weaponName];
        }
        return 0;
    }

    /// <summary>
    /// Gives the weapon's item name a zero entry in both tables, so both lookups find it before its
    /// first takedown.
    /// </summary>
    public void AddWeapon(GameObject weapon) {
        Ammo ammo = weapon.GetComponent<Ammo>();
        if (!weaponTakedowns.ContainsKey(ammo.Item.itemName)) {
            weaponTakedowns.Add(ammo.Item.itemName, 0);
        }
        if (!weaponTakedownsTotal.ContainsKey(ammo.Item.itemName)) {
            weaponTakedownsTotal.Add(ammo.Item.itemName, 0);
        }
    }

    /// <summary>
    /// The run count always rises. The weapon credited is the ammo's item, or the equipped shooting
    /// item when the player object itself made the takedown; if it is neither, no weapon is
    /// credited.
    /// </summary>
    public void AddTakeDown(GameObject weapon) {
        ++TakeDownCount;

        Ammo ammo = weapon.GetComponent<Ammo>();
        if (ammo) {
            AddTakeDown(ammo.Item);
        }
        else if (weapon.GetComponent<Player>()) {
            AddTakeDown(InventoryManager.instance.GetEquippedItem(ItemType.Shoot));
        }
    }
    /// <summary>
    /// Adds one to both the run and lifetime counts, creating an entry at 1 where there is none.
    /// </summary>
    public void AddTakeDown(PlayerItem item) {
        if (weaponTakedowns.ContainsKey(item.itemName)) {
            ++weaponTakedowns[item.itemName];
        }
        else {
            weaponTakedowns.Add(item.itemName, 1);
        }

        if (weaponTakedownsTotal.ContainsKey(item.itemName)) {
            ++weaponTakedownsTotal[item.itemName];
        }
        else {
            weaponTakedownsTotal.Add(item.itemName, 1);
        }
    }

    /// <summary>
    /// A missing file gives fresh save data; finally closes the file whether or not reading
    /// succeeds.
    /// </summary>
    public void LoadSave() {
        if (File.Exists(getSaveFileName())) {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(getSaveFileName(), FileMode.Open);
            try {
                saveDataStore = (SaveData)bf.Deserialize(file);
            }
            catch (System.Runtime.Serialization.SerializationException) {
                // A save that can't be read (corrupt, or of another version) starts afresh, as a
                // missing one does.
                saveDataStore = new SaveData();
            }
            finally {
                file.Close();
            }
        }
        else {
            saveDataStore = new SaveData();
        }
    }

    /// <summary>
    /// Overwrites the whole file with the current save data on each call.
    /// </summary>
    public void Save() {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(getSaveFileName());
        bf.Serialize(file, saveDataStore);
        file.Close();
    }

    private string getSaveFileName() {
        // The same fixed path under the app's persistent data folder is used for both load and
        // save.
        return Application.persistentDataPath + "/CubicleRun.dat";
    }

    /// <summary>
    /// Rows come from saved values, so the current run's figures only show after gameOver saves
    /// them. One row per weapon in the saved takedown table follows the fixed rows.
    /// </summary>
    public List<StatDisplay> GetStatsForDisplay() {
        List<StatDisplay> display = new List<StatDisplay>();

        display.Add(new StatDisplay("Best Takedowns", saveDataStore.TakedownsBest));
        display.Add(new StatDisplay("Total Takedowns", saveDataStore.TakedownsTotal));

        display.Add(new StatDisplay("Best Distance", saveDataStore.DistanceBest));
        display.Add(new StatDisplay("Total Distance", saveDataStore.DistanceTotal));

        display.Add(new StatDisplay("Total Games", saveDataStore.TotalRuns));

        int achieves = 0;
        foreach (AchievementTracker tracker in saveDataStore.Achievements) {
            if (tracker.Achieved) {
                ++achieves;
            }
        }
        display.Add(new StatDisplay("Achievements", achieves));

        Dictionary<string, int> itemTakedowns = saveDataStore.GetWeaponTakedowns();
        foreach (KeyValuePair<string, int> item in itemTakedowns) {
            display.Add(new StatDisplay(item.Key + " Takedowns", item.Value));
        }

        return display;
    }

    /// <summary>
    /// Daily reward: marks the day in the save, grants the character item by id through the store
    /// inventory, and saves.
    /// </summary>
    private void unlockReward(int day, CharacterItem item) {
        saveDataStore.Reward(day);
        StoreInventory.GiveItem(item.ID, 1);
        Save();
    }
    /// <summary>
    /// Same as above, but grants the given amount of currency.
    /// </summary>
    private void unlockReward(int day, int currency) {
        saveDataStore.Reward(day);
        StoreInventory.GiveItem("currency_greenbacks", currency);
        Save();
    }

    /// <summary>
    /// WatchLevel isn't started here, so the level stays 1 for the tutorial.
    /// </summary>
    private void tutorialStarted() {
        Level = 1;
    }

    /// <summary>
    /// Marks the tutorial done in the save and writes it to disk at once.
    /// </summary>
    private void tutorialEnded() {
        TutorialRepeat = false;
		saveDataStore.TutorialComplete = true;
		Save();
	}
}
