using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stats list: one row per StatsManager display stat, rebuilt each time the grid opens.
/// </summary>
public class StatsUI : ScrollGrid {
    [SerializeField] private GameObject statItemPrefab;

    private void OnEnable()
    {
        clearGrid();

        List<StatDisplay> stats = StatsManager.instance.GetStatsForDisplay();
        foreach (StatDisplay stat in stats) {
            GameObject newStat = Instantiate(statItemPrefab);
            newStat.transform.SetParent(itemParent, false);
            newStat.BroadcastMessage("AddData", stat);
        }

        setScrollGridHeight(stats.Count);
        setScrollTop();
    }
}
