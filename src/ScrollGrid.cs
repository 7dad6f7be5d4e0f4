using UnityEngine;

/// <summary>
/// Base of the scrolling lists: rows go under itemParent, which is sized to hold them.
/// </summary>
public class ScrollGrid : MonoBehaviour {
	[SerializeField]
	protected RectTransform itemParent;
	[SerializeField]
	protected float itemHeight = 100f;

	protected void clearGrid() {
		foreach(Transform child in itemParent) {
			Destroy(child.gameObject);
		}
	}

	protected void setScrollGridHeight(int items) {
		itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, items * itemHeight);
	}

	protected void setScrollTop() {
		itemParent.anchoredPosition = new Vector2(itemParent.anchoredPosition.x, 0f);
	}
}
