/*
 * Lists the items of the chosen category in a scrolling grid; each item gets one itemPrefab, which
 * receives SetItem. The character's sex is tracked from Body choices or from SetCurrentSex and is
 * used to filter the options.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionsGrid : ScrollGrid {
    [SerializeField] private GameObject itemPrefab;
    private CharacterType currentType;
    private CharacterSex currentSex;

    void Start() {
        currentSex = StatsManager.instance.CharacterBuild.GetDefaultSex();
    }

    //* Event Listener
    void OnEnable() {
        CharacterEvents.OnLoadOptions += loadCharacterOptions;
        CharacterEvents.OnChooseItem += chooseItem;
    }

    void OnDisable() {
        CharacterEvents.OnLoadOptions -= loadCharacterOptions;
        CharacterEvents.OnChooseItem -= chooseItem;
    }

    //* Load up clothes of type from stats
    void loadCharacterOptions(CharacterType type) {
        currentType = type;
        // Body options come from the unfiltered list, which lets a body of another sex be chosen.
        // Other types are filtered by the current sex unless it is None.
        if(type != CharacterType.Body && currentSex != CharacterSex.None) {
             AddToGrid(StatsManager.instance.CharacterBuild.GetOptionsBy(currentSex, type));
        } else {
             AddToGrid(StatsManager.instance.CharacterBuild.GetOptionsBy(type));
        }
    }

    public void AddToGrid(List<CharacterItem> items) {
        // Old tiles are cleared first. The grid height is then sized from the item count and
        // scrolled to the top.
        clearGrid();

        foreach(var item in items) {
            createNewItem(item);
        }
        setScrollGridHeight(items.Count);
        setScrollTop();
    }

    public void SetCurrentSex(CharacterSex sex) {
        currentSex = sex;
    }

    void createNewItem(CharacterItem item) {
        GameObject newItem = Instantiate(itemPrefab);
        newItem.transform.SetParent(itemParent, false);
        newItem.BroadcastMessage("SetItem", item, SendMessageOptions.RequireReceiver);
    }

    void chooseItem(CharacterItem item) {
        if(item.Type == CharacterType.Body) {
            currentSex = item.Sex;
        }
    }
}
