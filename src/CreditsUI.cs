/*
 * Credits is a data asset holding contributor records, and CreditsUI flattens any number of these
 * assets into one scrolling grid. On Start the grid is cleared and one prefab row is made per
 * record, walking the assets in order. The total count then sizes the grid before it scrolls to
 * the top.
 */
using UnityEngine;

public class Credits : ScriptableObject {
    [System.Serializable]
    public class Credit
    {
        public string contributor;
        public string contribution;
        public string hyperlink;
    }

    public Credit[] contributors;
}

public class CreditsUI : ScrollGrid {
    [SerializeField] private GameObject creditItemPrefab;
    [SerializeField] private Credits[] credits;

    private void Start()
    {
        clearGrid();

        int numContributors = 0;

        foreach (Credits credit in credits) {
            foreach (Credits.Credit contributor in credit.contributors) {
                GameObject newCredit = Instantiate(creditItemPrefab);
                newCredit.transform.SetParent(itemParent, false);
                // BroadcastMessage reaches an AddData method on any component of the row or its
                // children, such as CreditItemUI.
                newCredit.BroadcastMessage("AddData", contributor);
                numContributors++;
            }
        }

        setScrollGridHeight(numContributors);
        setScrollTop();
    }
}
