/*
 * Title screen controller: wires buttons and keyboard input to navigation events, steps through
 * tips and picks a thought line. It slides four panels on or off screen. Awake records each
 * panel's resting anchored position as "on" and an offset copy as "off", and showUI and clickStart
 * animate toward these. Tip and thought lines are loaded in Awake so OnEnable and Start can index
 * them. Starting play slides the panels out, waits 0.8 seconds, then raises GameLive.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class StartModal : MonoBehaviour
{
    [SerializeField] private Text thoughtText;
    [SerializeField] private Button characterButton;
    [SerializeField] private Button equipButton;
    [SerializeField] private Button startButton;
    [SerializeField] private Button prevTipButton;
    [SerializeField] private Button nextTipButton;
    [SerializeField] private Text tipText;
    [SerializeField] private TextAsset tipScript;
    [SerializeField] private TextAsset thoughtScript;
    [SerializeField] private Button twitterButton;
    [SerializeField] private Button facebookButton;
    [SerializeField] private Button everyplayButton;
    [SerializeField] private RectTransform titlePanel;
    [SerializeField] private RectTransform actionPanel;
    [SerializeField] private RectTransform leftNavPanel;
    [SerializeField] private RectTransform rightNavPanel;
    [SerializeField] private RectTransform talkBubblePanel;
    [SerializeField] private GameObject equipArrow;
    [SerializeField] private Button settingsOpenButton;
    [SerializeField] private Button achievementsOpenButton;

    /// <summary>
    /// Keyed by panel and filled once in Awake from the layout, so the panels must sit at their
    /// on-screen spots when the component wakes.
    /// </summary>
    private Dictionary<RectTransform, Vector2> uiOnPosition;
    private Dictionary<RectTransform, Vector2> uiOffPosition;
    private string[] tips;
    private string[] thoughts;
    private int tipIndex = 0;

    private void Awake()
    {
        characterButton.onClick.AddListener(clickCharacter);
        equipButton.onClick.AddListener(clickEquip);
        startButton.onClick.AddListener(clickStart);
        prevTipButton.onClick.AddListener(showPrevTip);
        nextTipButton.onClick.AddListener(showNextTip);
        twitterButton.onClick.AddListener(openTwitter);
        facebookButton.onClick.AddListener(openFacebook);
        everyplayButton.onClick.AddListener(openEveryplay);
        settingsOpenButton.onClick.AddListener(clickSettings);
        achievementsOpenButton.onClick.AddListener(clickAchievements);

        uiOnPosition = new Dictionary<RectTransform, Vector2>();
        uiOnPosition.Add(titlePanel, titlePanel.anchoredPosition);
        uiOnPosition.Add(actionPanel, actionPanel.anchoredPosition);
        uiOnPosition.Add(leftNavPanel, leftNavPanel.anchoredPosition);
        uiOnPosition.Add(rightNavPanel, rightNavPanel.anchoredPosition);

        uiOffPosition = new Dictionary<RectTransform, Vector2>();
        // Each panel is pushed out past its own edge: title up 400, action bar down 400, left nav
        // left 300, right nav right 300. A title at (0, -50) is sent to (0, 350).
        uiOffPosition.Add(titlePanel, titlePanel.anchoredPosition + new Vector2(0f, 400f));
        uiOffPosition.Add(actionPanel, actionPanel.anchoredPosition + new Vector2(0, -400f));
        uiOffPosition.Add(leftNavPanel, leftNavPanel.anchoredPosition + new Vector2(-300f, 0));
        uiOffPosition.Add(rightNavPanel, rightNavPanel.anchoredPosition + new Vector2(300f, 0));

        // GetScript turns each text asset into an array of lines, which OnEnable and showThought
        // index, so Awake must run first.
        tips = Utils.GetScript(tipScript);
        thoughts = Utils.GetScript(thoughtScript);
    }

    private void Start()
    {
        showThought();

        // Equip is shown only when an inventory manager exists and holds at least one item. This
        // is checked once in Start, not on each enable.
        equipButton.gameObject.SetActive(InventoryManager.instance != null
            && InventoryManager.instance.InventoryItems.Count > 0);
    }

    private void OnEnable()
    {
        // Each enable starts the prev and next cycle from a random tip.
        tipIndex = Random.Range(0, tips.Length);
        showTip();

        // The subscriptions last only while enabled and are undone in OnDisable.
        UIEvents.OnShowStart += showUI;
        UIEvents.OnShowEmail += clickMail;
    }

    private void OnDisable()
    {
        UIEvents.OnShowStart -= showUI;
        UIEvents.OnShowEmail -= clickMail;
    }

    private void Update()
    {
        // Keys map to the same actions as the buttons; the else chain lets only the first matching
        // input act in a frame.
        if (Input.GetButtonDown("Submit")) { clickStart(); }
        else if (Input.GetButtonDown("Jump")) { clickEquip(); }
        else if (Input.GetButtonDown("Fire1")) { showNextTip(); }
    }

    private void openEveryplay() {
        Everyplay.Show();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Social:Everyplay:View");
    }

    private void openTwitter() {
        Application.OpenURL("https://twitter.com/fennelix");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Social:Twitter:View");
    }

    private void openFacebook() {
        Application.OpenURL("https://www.facebook.com/fennelix");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Social:Facebook:View");
    }

    private void clickAchievements()
    {
        // Signed-in players get the platform achievements UI; others get the game's own
        // achievements panel.
        if (GameManager.instance.SocialSignedIn)
        {
            Social.ShowAchievementsUI();
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Social:Standings:Achievements");
        }
        else
        {
            UIEvents.ShowAchievements(true);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Start:ShowAchievements");
        }
    }

    private void showUI(bool visible)
    {
        if (visible)
        {
            // The four panels animate together with the same 40 passed to AnimateUI, while the
            // talk bubble below switches at once.
            StartCoroutine(Utils.AnimateUI(titlePanel, uiOnPosition[titlePanel], 40));
            StartCoroutine(Utils.AnimateUI(actionPanel, uiOnPosition[actionPanel], 40));
            StartCoroutine(Utils.AnimateUI(rightNavPanel, uiOnPosition[rightNavPanel], 40));
            StartCoroutine(Utils.AnimateUI(leftNavPanel, uiOnPosition[leftNavPanel], 40));
        }
        else
        {
            StartCoroutine(Utils.AnimateUI(titlePanel, uiOffPosition[titlePanel], 40));
            StartCoroutine(Utils.AnimateUI(actionPanel, uiOffPosition[actionPanel], 40));
            StartCoroutine(Utils.AnimateUI(rightNavPanel, uiOffPosition[rightNavPanel], 40));
            StartCoroutine(Utils.AnimateUI(leftNavPanel, uiOffPosition[leftNavPanel], 40));
        }
        talkBubblePanel.gameObject.SetActive(visible);
    }

    private void clickCharacter()
    {
        GameEvents.ShowCharacter();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Start:Character");
    }

    private void clickEquip()
    {
        GameEvents.ShowEquip();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Start:Equip");
    }
    
    private void clickStart()
    {
        // Slides the panels out like showUI(false) but leaves the talk bubble as it is.
        StartCoroutine(Utils.AnimateUI(titlePanel, uiOffPosition[titlePanel], 40));
        StartCoroutine(Utils.AnimateUI(actionPanel, uiOffPosition[actionPanel], 40));
        StartCoroutine(Utils.AnimateUI(leftNavPanel, uiOffPosition[leftNavPanel], 40));
        StartCoroutine(Utils.AnimateUI(rightNavPanel, uiOffPosition[rightNavPanel], 40));
        // StartGame waits so the slide-out can play before GameLive is raised.
        StartCoroutine(StartGame());
    }

    private void clickSettings()
    {
        // Hides the start UI here before asking for the settings panel.
        showUI(false);
        UIEvents.ShowSettings(true);
    }

    private void clickMail(bool visible)
    {
        // Only a show request hides the start UI; false does nothing here.
        if (visible)
        {
            showUI(false);
        }
    }

    private IEnumerator StartGame()
    {
        yield return StartCoroutine(Utils.WaitForRealSeconds(0.8f));
        GameEvents.GameLive();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Start:Play");
    }
    
    private void showPrevTip()
    {
        // Wraps backwards: with 5 tips, index 0 becomes 4.
        if (tipIndex == 0) { tipIndex = tips.Length - 1; }
        else { tipIndex--; }
        showTip();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Start:Tip");
    }

    private void showNextTip()
    {
        // Wraps forwards: with 5 tips, index 4 becomes 0.
        if (tipIndex == tips.Length - 1) { tipIndex = 0; }
        else { tipIndex++; }
        showTip();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Start:Tip");
    }

    private void showTip()
    {
        tipText.text = tips[tipIndex];
    }

    private void showThought()
    {
        // The integer Random.Range excludes its upper bound, so every line of thoughts can be
        // picked and none is out of range.
        string thought = thoughts[Random.Range(0, thoughts.Length)];
        equipArrow.SetActive(false);

        // if help is turned on, the player owns items and this is every fifth run past the fifth, show tip about Equip menu
        if (GameManager.ShowHelp && InventoryManager.instance != null && InventoryManager.instance.InventoryItems.Count > 0
            && StatsManager.instance.TotalRuns > 5 && StatsManager.instance.TotalRuns % 5 == 0)
        {
            // Runs 10, 15, 20 and so on qualify, since 5 itself fails the greater-than test. The
            // equip arrow appears only with this line.
            thought = "Don't forget you can change and buy new items on the Equip screen.";
            equipArrow.SetActive(true);
        }

        thoughtText.text = thought;
    }
}
