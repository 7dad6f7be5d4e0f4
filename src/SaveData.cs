using System;
using System.Collections.Generic;

/// <summary>
/// Everything the save file holds. It is written with BinaryFormatter, so it keeps plain data only:
/// items by name, achievements by ID, colours as numbers.
/// </summary>
[Serializable]
public class SaveData {

	/// <summary>
	/// A remote setting by name; Value is parsed where it is read.
	/// </summary>
	[Serializable]
	public class Setting {
		public string Name;
		public string Value;

		public Setting(string name, string value) {
			Name = name;
			Value = value;
		}
	}

	public int DistanceTotal;
	public int DistanceBest;
	public int TakedownsTotal;
	public int TakedownsBest;
	public int TotalRuns;

	/// <summary>
	/// Names of the collected weapons.
	/// </summary>
	public List<string> Weapons = new List<string>();
	public string ShootEquipped;
	public string DropEquipped;
	public string UpgradeEquipped;

	public List<string> PurchasedIAP = new List<string>();
	public List<AchievementTracker> Achievements = new List<AchievementTracker>();
	public SavedBuild CharacterBuild = new SavedBuild();

	public bool TutorialComplete;
	public bool EmailSignedUp;
	public bool Rated;
	public DateTime ReviewDateTime;

	/// <summary>
	/// The last daily reward claimed: its day of the seven and the date it was claimed.
	/// </summary>
	public int RewardDay;
	public DateTime RewardDate;
	public DateTime NextAdTime;

	private Dictionary<string, int> weaponTakedowns = new Dictionary<string, int>();
	private List<Setting> settings = new List<Setting>();

	/// <summary>
	/// Collects the item and makes it the equipped one of its type.
	/// </summary>
	public void EquipItem(PlayerItem item) {
		AddItem(item);
		switch(item.type) {
			case ItemType.Shoot:
				ShootEquipped = item.itemName;
				break;
			case ItemType.Drop:
				DropEquipped = item.itemName;
				break;
			case ItemType.Upgrade:
				UpgradeEquipped = item.itemName;
				break;
		}
	}

	public void AddItem(PlayerItem item) {
		if(!Weapons.Contains(item.itemName)) {
			Weapons.Add(item.itemName);
		}
	}

	/// <summary>
	/// A removed item is no longer equipped either.
	/// </summary>
	public void RemoveItem(PlayerItem item) {
		Weapons.Remove(item.itemName);
		if(ShootEquipped == item.itemName) {
			ShootEquipped = null;
		}
		if(DropEquipped == item.itemName) {
			DropEquipped = null;
		}
		if(UpgradeEquipped == item.itemName) {
			UpgradeEquipped = null;
		}
	}

	/// <summary>
	/// A copy of the total takedowns per weapon name.
	/// </summary>
	public Dictionary<string, int> GetWeaponTakedowns() {
		return new Dictionary<string, int>(weaponTakedowns);
	}

	public void SetWeaponTakedowns(Dictionary<string, int> takedowns) {
		weaponTakedowns = new Dictionary<string, int>(takedowns);
	}

	/// <summary>
	/// The achievement's tracker, made the first time it is asked for.
	/// </summary>
	public AchievementTracker GetAchievementTracker(AchievementCR achievement) {
		AchievementTracker tracker = Achievements.Find(t => t.ID == achievement.ID);
		if(tracker == null) {
			tracker = new AchievementTracker(achievement.ID);
			Achievements.Add(tracker);
		}
		return tracker;
	}

	public Setting GetSetting(string name) {
		return settings.Find(s => s.Name == name);
	}

	/// <summary>
	/// A name already set takes the new value.
	/// </summary>
	public void AddSetting(string name, string value) {
		Setting setting = GetSetting(name);
		if(setting != null) {
			setting.Value = value;
		} else {
			settings.Add(new Setting(name, value));
		}
	}

	/// <summary>
	/// Records today's claim of the given day's reward.
	/// </summary>
	public void Reward(int day) {
		RewardDay = day;
		RewardDate = DateTime.Today;
	}

	/// <summary>
	/// The day after yesterday's claim, 1 after 7; without a claim yesterday, day 1.
	/// </summary>
	public int GetRewardDay() {
		if(RewardDate == DateTime.Today.AddDays(-1)) {
			return RewardDay % 7 + 1;
		}
		return 1;
	}

	/// <summary>
	/// True until today's reward is claimed.
	/// </summary>
	public bool RewardEarned() {
		return RewardDate != DateTime.Today;
	}

	/// <summary>
	/// The next ad may show after the given minutes.
	/// </summary>
	public void AdShown(double minutes) {
		NextAdTime = DateTime.Now.AddMinutes(minutes);
	}

	public bool CanShowAd() {
		return DateTime.Now >= NextAdTime;
	}

	/// <summary>
	/// Puts the rate prompt off for the given days from now.
	/// </summary>
	public void PushReviewTime(int days) {
		ReviewDateTime = DateTime.Now.AddDays(days);
	}
}
