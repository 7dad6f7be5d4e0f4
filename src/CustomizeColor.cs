/*
 * Fills the colour swatch grid for the item being customized. It listens to LoadOptions, which
 * carries a category, and to ChooseItem, which carries an item; each event's delegate type picks
 * the matching overload of loadItemColors. Each swatch receives the colour and then the item.
 */
using UnityEngine;

public class CustomizeColor : ScrollGrid {
	[SerializeField] private GameObject colorPrefab;
	private CharacterSex currentSex;

	void OnEnable() {
		CharacterEvents.OnLoadOptions += loadItemColors;
		CharacterEvents.OnChooseItem += loadItemColors;
	}

	void OnDisable() {
		CharacterEvents.OnLoadOptions -= loadItemColors;
		CharacterEvents.OnChooseItem -= loadItemColors;
	}

	void Start() {
		currentSex = StatsManager.instance.CharacterBuild.GetDefaultSex();
		clearGrid();
	}

	void loadItemColors(CharacterItem item) {
		clearGrid();
		// A Body choice only records the new sex and leaves the grid empty. An item of the other
		// sex that isn't Shared also gets no swatches.
		if(item.Type == CharacterType.Body) {
			currentSex = item.Sex;
		} else if(item.Sex == currentSex || item.Sex == CharacterSex.Shared) {
			if(item.CanColor && item.ColorOptions != null) {
				foreach(Color color in item.ColorOptions.Colors) {
					createNewItem(color, item);
				}
			}
		}
	}

	//* Add colors of each type to the Grid
	void loadItemColors(CharacterType type) {
		// A category load shows the palette of that type's default asset for the current sex.
		CharacterItem item = StatsManager.instance.CharacterBuild.GetDefaultAsset(currentSex, type);
		
		if(item != null && item.CanColor) {
			loadItemColors(item);
		} else {
			clearGrid();
		}
	}

    void createNewItem(Color color, CharacterItem item) {
	    GameObject newItem = Instantiate(colorPrefab);
	    newItem.transform.SetParent(itemParent, false);
        newItem.BroadcastMessage("SetColor", color, SendMessageOptions.RequireReceiver);
        newItem.BroadcastMessage("SetItem", item, SendMessageOptions.RequireReceiver);
    }
}
