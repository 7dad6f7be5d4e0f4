/*
 * Music mute button: each click inverts GameManager.MuteMusic, swaps the icon to match and logs an
 * analytics event. Start draws the icon from the stored setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour {
    [SerializeField] private Sprite musicOn;
    [SerializeField] private Sprite musicOff;
    [SerializeField] private Image image;

    private void Start()
    {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(buttonClick);
        setSprite(GameManager.MuteMusic);
    }

    private void buttonClick()
    {
        // The new value is computed once and used for both the setting and the icon, so the two
        // cannot disagree.
        bool mute = !GameManager.MuteMusic;
        GameManager.MuteMusic = mute;
        setSprite(mute);

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Slider:Settings:Music");
    }

    private void setSprite(bool muted)
    {
        if (muted)
        {
            image.sprite = musicOff;
        }
        else
        {
            image.sprite = musicOn;
        }
    }
}
