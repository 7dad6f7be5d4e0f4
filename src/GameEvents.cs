/*
 * Static hub for game-flow events such as pausing, going live, levelling up, game over,
 * achievements, errors and daily rewards. Each raiser invokes the matching On… event only when a
 * handler is attached, so with no listeners it does nothing. Handlers added with += stay attached
 * until removed with -=, which is why subscribers such as PlayerMovement undo them in OnDisable.
 */
using UnityEngine;
using System;

public static class GameEvents {

    /// <summary>
    /// PauseTime and PauseGame are separate events with the same bool signature; PlayerMovement
    /// listens only to PauseGame and rereads its control scheme when pause is false.
    /// </summary>
    public static event PauseTimeAction OnPauseTime;
    public delegate void PauseTimeAction(bool pause);

    public static event PauseGameAction OnPauseGame;
    public delegate void PauseGameAction(bool pause);

    public static event ShowCharacterAction OnShowCharacter;
    public delegate void ShowCharacterAction();

    public static event ShowEquipAction OnShowEquip;
    public delegate void ShowEquipAction();

    public static event SocialSignInAction OnSocialSignIn;
    public delegate void SocialSignInAction(bool signedIn);

    /// <summary>
    /// GameLive is what PlayerMovement waits for before it starts looking for the first touch or
    /// key press that sets it moving.
    /// </summary>
    public static event GameLiveAction OnGameLive;
    public delegate void GameLiveAction();

    public static event LevelUpAction OnLevelUp;
    public delegate void LevelUpAction(int level);

    public static event PlayerHitAction OnPlayerHit;
    public delegate void PlayerHitAction();

    public static event ContinueGameAction OnContinueGame;
    public delegate void ContinueGameAction();

    public static event EndGameAction OnEndGame;
    public delegate void EndGameAction();

    public static event CloseAchievementsAction OnCloseAchievements;
    public delegate void CloseAchievementsAction();

    public static event GameOverAction OnGameOver;
    public delegate void GameOverAction();

    public static event AchievementAction OnAchievement;
    /// <summary>
    /// Achievement passes both the achievement and a display flag to every handler; what the flag
    /// changes is up to the listeners.
    /// </summary>
    public delegate void AchievementAction(AchievementCR achievement, bool display);

    public static event ShowErrorAction OnShowError;
    public delegate void ShowErrorAction(string message);

    public static event ShowConfirmAction OnShowConfirm;
    /// <summary>
    /// ShowConfirm hands the listener an Action along with the message; the raiser never runs it
    /// itself, so the callback runs only if a handler invokes it.
    /// </summary>
    public delegate void ShowConfirmAction(string message, Action action);

    public static event FireWeaponAction OnFireWeapon;
    public delegate void FireWeaponAction(ItemType type);

    /// <summary>
    /// The event for currency rewards is named OnUnlockReward but typed RewardCurrencyAction; item
    /// rewards go through OnUnlockRewardItem.
    /// </summary>
    public static event RewardCurrencyAction OnUnlockReward;
    public delegate void RewardCurrencyAction(int day, int currency);

    public static event RewardItemAction OnUnlockRewardItem;
    public delegate void RewardItemAction(int day, CharacterItem item);

    public static event ShowRewardCurrencyAction OnShowReward;
    public delegate void ShowRewardCurrencyAction(int currency);

    public static event ShowRewardItemAction OnShowRewardItem;
    public delegate void ShowRewardItemAction(CharacterItem item);

    #region get/set

    /// <summary>
    /// All raisers in this region share one shape: a null check, then a call to every attached
    /// handler in the order they were added.
    /// </summary>
    public static void PauseTime(bool pause)
    {
        if(OnPauseTime != null) {
            OnPauseTime(pause);
        }
    }

    public static void PauseGame(bool pause)
    {
        if (OnPauseGame != null)
        {
            OnPauseGame(pause);
        }
    }

    public static void ShowCharacter()
    {
        if (OnShowCharacter != null)
        {
            OnShowCharacter();
        }
    }

    public static void ShowEquip()
    {
        if (OnShowEquip != null)
        {
            OnShowEquip();
        }
    }

    public static void SocialSignedIn(bool signedIn)
    {
        if(OnSocialSignIn != null) {
            OnSocialSignIn(signedIn);
        }
    }

    public static void GameLive()
    {
        if (OnGameLive != null)
        {
            OnGameLive();
        }
    }
    
    public static void LevelUp(int level)
    {
        if (OnLevelUp != null)
        {
            OnLevelUp(level);
        }
    }

    public static void PlayerHit()
    {
        if (OnPlayerHit != null)
        {
            OnPlayerHit();
        }
    }

    public static void ContinueGame()
    {
        if (OnContinueGame != null)
        {
            OnContinueGame();
        }
    }

    public static void EndGame()
    {
        if (OnEndGame != null)
        {
            OnEndGame();
        }
    }

    public static void CloseAchievements()
    {
        if (OnCloseAchievements != null)
        {
            OnCloseAchievements();
        }
    }

    public static void GameOver()
    {
        if (OnGameOver != null)
        {
            OnGameOver();
        }
    }

    public static void Achievement(AchievementCR achievement, bool display)
    {
        if (OnAchievement != null)
        {
            OnAchievement(achievement, display);
        }
    }

    public static void ShowError(string message)
    {
        if (OnShowError != null)
        {
            OnShowError(message);
        }
    }

    public static void ShowConfirm(string message, Action action)
    {
        if (OnShowConfirm != null)
        {
            OnShowConfirm(message, action);
        }
    }

    public static void FireWeapon(ItemType type)
    {
        if (OnFireWeapon != null)
        {
            OnFireWeapon(type);
        }
    }

    /// <summary>
    /// UnlockReward and ShowReward are overloaded: an int argument raises the currency event and a
    /// CharacterItem raises the item event, chosen at compile time by the argument type. For
    /// example, UnlockReward(3, 50) reaches OnUnlockReward with day 3 and currency 50.
    /// </summary>
    public static void UnlockReward(int day, int currency)
    {
        if (OnUnlockReward != null)
        {
            OnUnlockReward(day, currency);
        }
    }

    public static void UnlockReward(int day, CharacterItem item)
    {
        if (OnUnlockRewardItem != null)
        {
            OnUnlockRewardItem(day, item);
        }
    }

    public static void ShowReward(int currency)
    {
        if(OnShowReward != null) {
            OnShowReward(currency);
        }
    }

    public static void ShowReward(CharacterItem item)
    {
        if(OnShowRewardItem != null) {
            OnShowRewardItem(item);
        }
    }
    #endregion
}
