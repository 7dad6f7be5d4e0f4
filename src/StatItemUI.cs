using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the stats list: the stat's label and its value.
/// </summary>
public class StatItemUI : MonoBehaviour {
    [SerializeField] private Text description;
    [SerializeField] private Text value;

    public void AddData(StatDisplay stat)
    {
        description.text = stat.Description;
        value.text = stat.Value.ToString("n0");
    }
}
