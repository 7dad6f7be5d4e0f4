/*
 * Static hub for showing and hiding screens: start, game over, slider, settings, stats, credits,
 * email, achievements and a large screenshot. Every event carries a visible flag, so the same
 * event is raised with true to show and false to hide. Each raiser invokes its event only when a
 * handler is attached, so raising with no listener does nothing.
 */
using UnityEngine;

public static class UIEvents {

    public static event ShowStartAction OnShowStart;
    public delegate void ShowStartAction(bool visible);

    /// <summary>
    /// Like the other events here, these are static, so handlers stay attached until they are
    /// removed with -=.
    /// </summary>
    public static event ShowGameOverAction OnShowGameOver;
    public delegate void ShowGameOverAction(bool visible);

    public static event ShowSliderAction OnShowSlider;
    public delegate void ShowSliderAction(bool visible);

    public static event ShowSettingsAction OnShowSettings;
    public delegate void ShowSettingsAction(bool visible);

    public static event ShowStatsAction OnShowStats;
    public delegate void ShowStatsAction(bool visible);

    public static event ShowCreditsAction OnShowCredits;
    public delegate void ShowCreditsAction(bool visible);

    public static event ShowEmailAction OnShowEmail;
    public delegate void ShowEmailAction(bool visible);

    public static event ShowAchievementsAction OnShowAchievements;
    public delegate void ShowAchievementsAction(bool visible);

    public static event ShowBigScreenshotAction OnShowBigScreenshot;
    public delegate void ShowBigScreenshotAction(bool visible);

    /// <summary>
    /// Every raiser here has the same shape: a null check, then a call to each attached handler in
    /// the order added, all receiving the same flag.
    /// </summary>
    public static void ShowStart(bool visible)
    {
        if (OnShowStart != null)
        {
            OnShowStart(visible);
        }
    }

    public static void ShowGameOver(bool visible)
    {
        if (OnShowGameOver != null)
        {
            OnShowGameOver(visible);
        }
    }

    public static void ShowSlider(bool visible)
    {
        if(OnShowSlider != null) {
            OnShowSlider(visible);
        }
    }

    public static void ShowSettings(bool visible)
    {
        if (OnShowSettings != null)
        {
            OnShowSettings(visible);
        }
    }

    public static void ShowStats(bool visible)
    {
        if (OnShowStats != null)
        {
            OnShowStats(visible);
        }
    }

    public static void ShowCredits(bool visible)
    {
        if (OnShowCredits != null)
        {
            OnShowCredits(visible);
        }
    }

    public static void ShowEmail(bool visible)
    {
        if(OnShowEmail != null) {
            OnShowEmail(visible);
        }
    }

    public static void ShowAchievements(bool visible)
    {
        if(OnShowAchievements != null) {
            OnShowAchievements(visible);
        }
    }

    public static void ShowBigScreenshot(bool visible)
    {
        if(OnShowBigScreenshot != null) {
            OnShowBigScreenshot(visible);
        }
    }
}
