/*
 * Flips the shared GameManager.ControlScheme between Buttons and Drag on each click of the
 * attached Button, and keeps the icon and label matching the scheme. Start wires the click handler
 * and paints the stored scheme. Each click writes the new scheme, repaints, then logs an analytics
 * design event.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlToggle : MonoBehaviour {
    [SerializeField] private Sprite buttonIcon;
    [SerializeField] private Sprite touchIcon;
    [SerializeField] private Image image;
    [SerializeField] private Text label;

    private void Start()
    {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(buttonClick);
        setSprite(GameManager.ControlScheme);
    }

    private void buttonClick()
    {
        if (GameManager.ControlScheme == ControlScheme.Buttons)
        {
            GameManager.ControlScheme = ControlScheme.Drag;
            setSprite(ControlScheme.Drag);
        }
        else
        {
            // Every scheme other than Buttons switches back to Buttons.
            GameManager.ControlScheme = ControlScheme.Buttons;
            setSprite(ControlScheme.Buttons);
        }

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:Settings:Controls");
    }

    private void setSprite(ControlScheme scheme)
    {
        // A scheme that is neither Buttons nor Drag leaves the sprite and label as they were.
        if (scheme == ControlScheme.Buttons)
        {
            image.sprite = buttonIcon;
            label.text = "Button Controls";
        }
        else if (scheme == ControlScheme.Drag)
        {
            image.sprite = touchIcon;
            label.text = "Touch Controls";
        }
    }
}
