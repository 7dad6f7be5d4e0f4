/*
 * Runs the character customize screen. It builds one AvatarPart and one category button per
 * category, holds the working outfit in characterBuild with one item per type, and keeps the
 * colours picked per type. It reacts to the CharacterEvents raised by those pieces. chooseItem
 * applies the outfit rules before equipItem shows and stores each item. Done saves colours and
 * then the build, and Cancel restores the stored default build.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameAnalyticsSDK;

public class CharacterModal : MonoBehaviour {
	[SerializeField] private Transform avatarParent;
	[SerializeField] private GameObject avatarPartPrefab;
	[SerializeField] private Transform typeLoadParent;
	[SerializeField] private GameObject typeLoadPrefab;
    [SerializeField] private Button doneButton;
    [SerializeField] private Button buyButton;
    [SerializeField] private Button cancelButton;
	[SerializeField] private GameObject typeArrow;
	[SerializeField] private GameObject optionArrow;
	[SerializeField] private GameObject colorArrow;
	[SerializeField] private GameObject buyArrow;
	[SerializeField] private GameObject helpBox;
	[SerializeField] private Text helpText;
	private CharacterCategory[] categories;
	private CharacterType currentType;
	private CharacterSex currentSex;
	/// <summary>
	/// The working outfit keyed by type. It is replaced whole in Start and on reset, and edited by
	/// equipItem and clearItem.
	/// </summary>
	private Dictionary<CharacterType, CharacterItem> characterBuild;
	/// <summary>
	/// Colour picked for each type since the last category load, save or cancel; a later pick for
	/// the same type overwrites the earlier one.
	/// </summary>
	private Dictionary<CharacterType, Color> characterBuildColors;
	/// <summary>
	/// AvatarPart objects by type, used only to order their siblings for drawing.
	/// </summary>
	private Dictionary<CharacterType, GameObject> characterAvatars;

	void Awake() {
        doneButton.onClick.AddListener(clickDone);
        cancelButton.onClick.AddListener(clickCancel);
		characterBuildColors = new Dictionary<CharacterType, Color>();
		characterAvatars = new Dictionary<CharacterType, GameObject>();
		categories = Resources.LoadAll<CharacterCategory>("Characters/Categories");
	}

	void Start() {
		//* Create Character Avatar Parts
		foreach(CharacterCategory cat in categories) {
			// Categories typed None get no avatar part and no button. Add throws if two categories
			// share a type.
			if(cat.Type != CharacterType.None) {
				GameObject avatar = Instantiate(avatarPartPrefab);
				avatar.transform.SetParent(avatarParent, false);
			    // RequireReceiver makes Unity log an error if nothing on the prefab handles
			    // SetType.
			    avatar.BroadcastMessage("SetType", cat.Type, SendMessageOptions.RequireReceiver);
				characterAvatars.Add(cat.Type, avatar);

				//* Create Type Options in Customize Menu
				GameObject load = Instantiate(typeLoadPrefab);
				load.transform.SetParent(typeLoadParent, false);
				load.BroadcastMessage("SetType", cat, SendMessageOptions.RequireReceiver);
			}
		}

		//* Need to sort the order of avatar part rendering
		//* Hair always on top
		characterAvatars[CharacterType.Glasses].transform.SetAsLastSibling();
		// Each SetAsLastSibling, starting with Glasses above, moves a part to the end, so the
		// order ends Glasses, Dress, Bottom, Top, Neck, Hair, and Hair is drawn last. Each of
		// these types needs a category, or the indexer throws.
		characterAvatars[CharacterType.Dress].transform.SetAsLastSibling();
		characterAvatars[CharacterType.Bottom].transform.SetAsLastSibling();
		characterAvatars[CharacterType.Top].transform.SetAsLastSibling();
		characterAvatars[CharacterType.Neck].transform.SetAsLastSibling();
		characterAvatars[CharacterType.Hair].transform.SetAsLastSibling();

		// The sex comes from the Body item and keeps its default value when the build has no Body.
		characterBuild = StatsManager.instance.CharacterBuild.GetDefault();
		if(characterBuild.ContainsKey(CharacterType.Body)) {
			currentSex = characterBuild[CharacterType.Body].Sex;
		}

		defaultAvatar();
		// Raising LoadOptions for Body also runs loadCharacterOptions here, which drops pending
		// colours.
		CharacterEvents.LoadOptions(CharacterType.Body);
	}

	//* Event Listener
	void OnEnable() {
		CharacterEvents.OnChooseItem += chooseItem;
		CharacterEvents.OnChooseLocked += chooseLockedItem;
		CharacterEvents.OnLoadOptions += loadCharacterOptions;
		CharacterEvents.OnReset += resetCharacterBuild;
		CharacterEvents.OnSetColor += setColor;
		CharacterEvents.OnClearItem += clearItem;

		// The help resets to the category hint every time the screen is enabled.
		displayTypeHelp();
	}

	void setColor(Color color, CharacterItem item) {
		// Only the latest colour per type is kept; nothing is saved until Done.
		if(characterBuildColors.ContainsKey(item.Type)) {
			characterBuildColors[item.Type] = color;
		} else {
			characterBuildColors.Add(item.Type, color);
		}
	}

	void OnDisable() {
		CharacterEvents.OnChooseItem -= chooseItem;
		CharacterEvents.OnChooseLocked -= chooseLockedItem;
		CharacterEvents.OnLoadOptions -= loadCharacterOptions;
		CharacterEvents.OnReset -= resetCharacterBuild;
		CharacterEvents.OnSetColor -= setColor;
		CharacterEvents.OnClearItem -= clearItem;
	}

	//* Clicking buttons
	void clickDone() {
		// Each colour is saved against the item equipped now; a type with a colour but no equipped
		// item (cleared, or never equipped) has nothing to save it on.
		foreach(var pair in characterBuildColors) {
			if(characterBuild.ContainsKey(pair.Key)) {
				CharacterEvents.SaveColor(characterBuild[pair.Key], pair.Value);
			}
		}
		// Pending colours are dropped after saving, so a later Done doesn't save them again.
		characterBuildColors = new Dictionary<CharacterType, Color>();

		CharacterEvents.Save(characterBuild);
		// In the tutorial, Done advances the tutorial step instead of unpausing.
		if(GameManager.InTutorial) {
			TutorialEvents.NextStep();
		} else {
            GameEvents.PauseGame(false);
        }

        //* Analytics event 
        GameAnalytics.NewDesignEvent("Character:Save");
    }

	void clickCancel() {
        // Cancel does nothing during the tutorial. Otherwise the build returns to the stored
        // default for the stored sex.
        if(!GameManager.InTutorial) {
            CharacterEvents.Reset(StatsManager.instance.CharacterBuild.GetDefaultSex());
			characterBuildColors = new Dictionary<CharacterType, Color>();
            GameEvents.PauseGame(false);

            //* Analytics event 
            GameAnalytics.NewDesignEvent("Character:Cancel");
        }
	}

	void loadCharacterOptions(CharacterType type) {
		//* Analytics event 
		GameAnalytics.NewDesignEvent("Character:Category:" + type.ToString());
		
		EconomyEvents.ClearBuyButton();
		displayOptionHelp();
		currentType = type;
		//* Need to clear the dictionary to avoid 
		//* creating duplicate items when you go back
		//* and change type, only want to apply color to last item
		characterBuildColors = new Dictionary<CharacterType, Color>();
	}

	void chooseLockedItem(CharacterItem item) {
        //* Analytics event 
        GameAnalytics.NewDesignEvent("Character:Category:" + item.Name);

        // A locked item is never equipped; the store promo for it opens instead.
        EconomyEvents.StorePromoForItem(item);
		displayBuyHelp();
	}

	void resetCharacterBuild(CharacterSex sex) {
		// With its own clearItem unsubscribed, the ClearItem broadcasts below hide every avatar
		// part without removing entries from characterBuild. It is subscribed again at the end.
		CharacterEvents.OnClearItem -= clearItem;
		//* Clear Avatar
		foreach(CharacterCategory cat in categories) {
			CharacterEvents.ClearItem(cat.Type);
		}

		characterBuild = StatsManager.instance.CharacterBuild.GetDefault(sex);
		foreach(CharacterItem item in characterBuild.Values) {
			CharacterEvents.ShowItem(item);
		}
		currentSex = sex;
		CharacterEvents.OnClearItem += clearItem;
	}

	//* Need to clear the item
	//* when you select 'no choice' in the options
	void clearItem(CharacterType type) {
		// Runs for every ClearItem event, including the ones this class raises for Dress, Top and
		// Bottom. A type that is missing is ignored.
		if(characterBuild.ContainsKey(type)) {
			characterBuild.Remove(type);
		}
	}

	void chooseItem(CharacterItem item) {
		//* Analytics event 
		GameAnalytics.NewDesignEvent("Character:Category:" + item.Name);

		//* Changing Base Sex
		if(item.Type == CharacterType.Body && currentSex != item.Sex) {
			// A body of another sex swaps the whole outfit to that sex's defaults, then equips the
			// chosen body.
			resetCharacterBuild(item.Sex);
			equipItem(item);
		//* Dress covers both Top and Bottom
		} else if(item.Type == CharacterType.Dress) {
			// These events remove Top and Bottom from characterBuild through clearItem and hide
			// their avatar parts.
			CharacterEvents.ClearItem(CharacterType.Top);
			CharacterEvents.ClearItem(CharacterType.Bottom);
			equipItem(item);
		//* Better Give Some Bottoms!
		} else if(item.Type == CharacterType.Top && !characterBuild.ContainsKey(CharacterType.Bottom)) {
			CharacterItem defaultBottoms = StatsManager.instance.CharacterBuild.GetDefaultAsset(currentSex, CharacterType.Bottom);
			List<CharacterItem> bottoms = StatsManager.instance.CharacterBuild.GetUnlockedOptionsBy(currentSex, CharacterType.Bottom);
			Debug.Log("CUBICLE RUN: trying to equip top. found bottom? " + !(defaultBottoms == null) + " and bottoms unlocked " + bottoms.Count);
			if(defaultBottoms != null || bottoms.Count > 0) {
				CharacterEvents.ClearItem(CharacterType.Dress);
				equipItem(item);
				equipItem(defaultBottoms != null ? defaultBottoms : bottoms[0]);
			} else {
				GameEvents.ShowError("Cannot Equip!");
			}
		//* Better Give Some Tops to match Bottom!
		} else if(item.Type == CharacterType.Bottom && !characterBuild.ContainsKey(CharacterType.Top)) {
			CharacterItem defaultTops = StatsManager.instance.CharacterBuild.GetDefaultAsset(currentSex, CharacterType.Top);
			List<CharacterItem> tops = StatsManager.instance.CharacterBuild.GetUnlockedOptionsBy(currentSex, CharacterType.Top);
			Debug.Log("CUBICLE RUN: trying to equip bottom. found top? " + !(defaultTops == null) + " and tops unlocked " + tops.Count);
			if(defaultTops != null || tops.Count > 0) {
				CharacterEvents.ClearItem(CharacterType.Dress);
				equipItem(item);
				equipItem(defaultTops != null ? defaultTops : tops[0]);
			} else {
				GameEvents.ShowError("Cannot Equip!");
			}
		} else {
			equipItem(item);
		}


		// This runs even after a refused equip, so the hint follows the clicked item's CanColor.
		if(item.CanColor) {
			displayColorHelp();
		} else {
			displayTypeHelp();
		}
	}

	void equipItem(CharacterItem item) {
		// The indexer replaces any item already held for that type.
		CharacterEvents.ShowItem(item);
		characterBuild[item.Type] = item;
	}

	void defaultAvatar() {
		foreach(CharacterItem item in characterBuild.Values) {
			//* Make sure assets are created for each item first.
			if(item != null) {
				CharacterEvents.ShowItem(item);
			}
		}
	}

	//* Help text and arrow toggles
	void hideHelp() {
		// Each display*Help call starts here, so at most one arrow is active after it.
		helpBox.SetActive(false);
		typeArrow.SetActive(false);
		optionArrow.SetActive(false);
		colorArrow.SetActive(false);
		buyArrow.SetActive(false);
	}

	void displayTypeHelp() {
		hideHelp();
		if(GameManager.ShowHelp) {
			typeArrow.SetActive(true);
			helpBox.SetActive(true);
			helpText.text = "Choose a category to see more options";
		}
	}

	void displayOptionHelp() {
		hideHelp();
		if(GameManager.ShowHelp) {
			optionArrow.SetActive(true);
			helpBox.SetActive(true);
			helpText.text = "Choose an option to customize your character";
		}
	}

	void displayColorHelp() {
		hideHelp();
		if(GameManager.ShowHelp) {
			colorArrow.SetActive(true);
			helpBox.SetActive(true);
			helpText.text = "You can change the color of that item";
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
}
