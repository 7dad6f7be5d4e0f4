using UnityEngine;


public class ControlLayout : MonoBehaviour {
    [SerializeField] private RectTransform playerControlParent;
    [SerializeField] private RectTransform buttonParent;
    
    private bool inverted = false;

    void OnEnable() {
        setControlOrientation();
    }

    /// <summary>
    /// Flips only when the setting differs from the layout last applied, so enabling the object
    /// again never undoes an earlier flip.
    /// </summary>
    void setControlOrientation() {
        if (GameManager.instance != null) {
            bool doChange = GameManager.InvertControls != inverted;
            if (doChange) {
                // reverse the order of the transforms on the x axis
                RectTransformUtility.FlipLayoutOnAxis(playerControlParent, 0, true, true);
                RectTransformUtility.FlipLayoutOnAxis(buttonParent, 0, true, true);

                // set the enemy on the right and the fire button on the left
                buttonParent.SetSiblingIndex((GameManager.InvertControls) ? 0 : 1);

                inverted = GameManager.InvertControls;
            }
        }
    }
}
