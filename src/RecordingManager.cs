/*
 * Drives gameplay video recording from game events and grants a currency reward when a recording
 * upload completes. Recording starts when the game goes live. It pauses on hits, pause events and
 * item pickups, resumes on continue or end, and stops at game over with the run's stats attached
 * as metadata. Thumbnails are requested at start, on level up and on each weapon fire. The last
 * delivered texture is kept in a static field that GetLastScreenshot returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecordingManager : MonoBehaviour {

	private int uploadReward;
	private static bool screenshotReady = false;

	/// <summary>
	/// Static so it can be read without a reference; Start clears it, so a new instance drops the
	/// previous image.
	/// </summary>
	static Texture2D screenShot = null;
	
	// Use this for initialization
	void Start () {
		// Read once at Start, so later changes to the setting leave the reward unchanged.
		uploadReward = StatsManager.GetSetting("reward_everyplay_upload", 25);
		screenShot = null;
	}

	public static Texture2D GetLastScreenshot() {
		return screenShot;
	}

	static string getScreenshotFileName() {
		return Application.persistentDataPath + "/cubicle_screen.png";
	}

	/// <summary>
	/// Each subscription here is removed in OnDisable, so a disabled manager receives no events.
	/// </summary>
	void OnEnable()
	{
		GameEvents.OnGameLive += gameStart;
		GameEvents.OnPauseGame += gamePaused;
		GameEvents.OnPauseTime += gamePaused;
		GameEvents.OnPlayerHit += playerHit;
		GameEvents.OnContinueGame += continueGame;
		GameEvents.OnEndGame += endGame;
		GameEvents.OnGameOver += gameOver;

		InventoryEvents.OnAddItem += handleOnAddItem;

		Everyplay.UploadDidComplete += uploadCompleted;
		Everyplay.ThumbnailTextureReady += thumbnailTextureReady;

		GameEvents.OnFireWeapon += fireWeapon;

		GameEvents.OnLevelUp += levelUp;
	}

	void OnDisable()
	{
		GameEvents.OnGameLive -= gameStart;
		GameEvents.OnPauseGame -= gamePaused;
		GameEvents.OnPauseTime -= gamePaused;
		GameEvents.OnPlayerHit -= playerHit;
		GameEvents.OnContinueGame -= continueGame;
		GameEvents.OnEndGame -= endGame;
		GameEvents.OnGameOver -= gameOver;

		InventoryEvents.OnAddItem -= handleOnAddItem;

		Everyplay.UploadDidComplete -= uploadCompleted;
		Everyplay.ThumbnailTextureReady -= thumbnailTextureReady;

		GameEvents.OnFireWeapon -= fireWeapon;
		GameEvents.OnLevelUp -= levelUp;
	}

	void thumbnailTextureReady (Texture2D texture, bool portrait)
	{
		Debug.Log("Thumbnail ready");
		screenshotReady = true;
		screenShot = texture;
	}

	void uploadCompleted (int videoId)
	{
		// Grants uploadReward greenbacks for each completed upload and logs it as a Social source.
		Soomla.Store.StoreInventory.GiveItem("currency_greenbacks", uploadReward);
		GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "greenbacks", uploadReward, "Social", "PostReplay");
	}	

	void gameStart()
	{
		// Records only when GameManager reports recording is available and the platform supports
		// it; thumbnails go into a screen-sized RGB24 texture set before the first one is taken.
		if (GameManager.instance.CanRecord && Everyplay.IsSupported()) {
			Everyplay.SetThumbnailTargetTexture(new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false));
			
			Everyplay.StartRecording();
			Everyplay.TakeThumbnail();
		}
	}

	void levelUp (int level)
	{
		Everyplay.TakeThumbnail();
	}

	void fireWeapon (ItemType type)
	{
		Everyplay.TakeThumbnail();
	}

	void handleOnAddItem (PlayerItem item)
	{
		gamePaused(true);
	}

	void gamePaused (bool pause)
	{
		if (pause) {
			// Pausing acts only on an active recording and resuming only on a paused one, so
			// repeated events change nothing.
			if (Everyplay.IsRecording()) {
				Everyplay.PauseRecording();
			}
		} else if (Everyplay.IsPaused()) {
			Everyplay.ResumeRecording();
		}
	}

	void playerHit ()
	{
		gamePaused(true);
	}

	void endGame ()
	{
		// Ending and continuing both resume recording; the recording stops only in gameOver.
		gamePaused(false);
	}

	void continueGame ()
	{
		gamePaused(false);
	}

	void gameOver ()
	{
		// The metadata is set right after stopping and carries the current and best distance and
		// takedown counts.
		if (Everyplay.IsRecording()) {
			Everyplay.StopRecording();
			
			Everyplay.SetMetadata(new Dictionary<string, object>
			                      { { "distance", StatsManager.instance.DistanceTraveled },
				                      { "distance_best", StatsManager.instance.DistanceBestAchieved },
				                      { "takedowns", StatsManager.instance.TakeDownCount },
				                      { "takedowns_best", StatsManager.instance.TakeDownBestAchieved },
			                      });
		}
	}
}
