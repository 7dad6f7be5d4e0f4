/*
 * Keeps one persistent manager across scene loads that turns game and tutorial events into pause
 * state, stores player settings in PlayerPrefs, and starts the social, ads, recording and
 * analytics services. Pausing is done only through Time.timeScale, so Pause and the private
 * pauseTime read the same value that any other code sets. The event handlers registered in Awake
 * switch the game between running (startGame) and stopped (endGame), and report progression to
 * analytics. Scene changes go through LoadLevel. It records the previous scene, unpauses, shows a
 * Loading scene for one frame, then loads the target and re-pauses if the target is Office.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using System.Collections;
using UnityEngine.Advertisements;
using Facebook.Unity;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to run Awake; later copies destroy themselves, so static setters
	/// such as MuteMusic reach the surviving object.
	/// </summary>
	public static GameManager instance = null;

	GameObject player;
	Player playerInstance;
	AudioSource audioSource;

	string lastScene;

	bool isSocialAuthenticating;
	bool startScreenshotTaken;
	
	public static bool InGame { get; private set; }
	public static bool InTutorial { get; private set; }
	
	public bool SocialSignedIn { get; private set; }
	public bool CanRecord { get; private set; }

	public Player Player {
		get {
			// Runs the tag lookup again whenever the cached object has been destroyed, as happens
			// when a new scene replaces it.
			if (player == null || playerInstance == null) {
				player = GameObject.FindGameObjectWithTag("Player");
				playerInstance = player.GetComponent<Player>();
			}

			return playerInstance;
		}
	}

	/// <summary>
	/// Pause is encoded as timeScale 0, so any nonzero scale reads as running; setting false always
	/// restores exactly 1.
	/// </summary>
	static bool pauseTime {
		get {
			return Time.timeScale == 0f;
		}
		set {
			if (value) {
				Time.timeScale = 0f;
			} else {
				Time.timeScale = 1f;
			}
		}
	}
	public static bool Pause {
		get {
			return pauseTime;
		}
	}

	public static ControlScheme ControlScheme {
		get {
			try {
				// An unset key or a stored name that matches no member makes Enum.Parse throw
				// ArgumentException, so the setting falls back to Drag.
				return (ControlScheme)System.Enum.Parse(typeof(ControlScheme), PlayerPrefs.GetString("ControlScheme"));
			} catch (System.ArgumentException) {
				return global::ControlScheme.Drag;
			}
		}
		set {
			PlayerPrefs.SetString("ControlScheme", value.ToString());
		}
	}

	public static bool InvertControls {
		get {
			// Booleans are stored as int 1/0, and a missing key reads as 0, so these settings
			// default to false.
			return PlayerPrefs.GetInt("InvertControls") == 1;
		}
		set {
			PlayerPrefs.SetInt("InvertControls", value ? 1 : 0);
		}
	}

	public static bool MuteMusic {
		get {
			return PlayerPrefs.GetInt("MuteMusic") == 1;
		}
		set {
			PlayerPrefs.SetInt("MuteMusic", value ? 1 : 0);
			// The preference is saved even before any manager exists; in that case Start applies
			// it through toggleAudio.
			if (instance != null) {
				instance.toggleAudio(value);
			}
		}
	}

	public static bool MuteFX {
		get {
			return PlayerPrefs.GetInt("MuteFX") == 1;
		}
		set {
			PlayerPrefs.SetInt("MuteFX", value ? 1 : 0);
		}
	}

	public static bool ShowHelp {
		get {
			// Help and the tutorial are stored inverted under Hide keys, so the missing-key value
			// of 0 means both are shown by default.
			return (PlayerPrefs.GetInt("HideHelp") == 0);
		}
		set {
			PlayerPrefs.SetInt("HideHelp", value ? 0 : 1);
		}
	}

	public static bool ShowTutorial {
		get {
			return (PlayerPrefs.GetInt("HideTutorial") == 0);
		}
		set {
			PlayerPrefs.SetInt("HideTutorial", value ? 0 : 1);
		}
	}

	void Awake() {
		// -1 leaves the frame rate at the platform's default.
		Application.targetFrameRate = -1;
		//Check if instance already exists
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (instance != this) {
			Destroy(gameObject);
			return;
		}
		
		InGame = false;

		audioSource = GetComponent<AudioSource>();
		SocialSignedIn = false;

		//Events
		Everyplay.ReadyForRecording += onReadyForRecording;

		// Going live or continuing unpauses and sets InGame, while a hit or a game over pauses;
		// OnEndGame also runs startGame, which unpauses time.
		GameEvents.OnGameLive += startGame;
		GameEvents.OnPlayerHit += endGame;

		GameEvents.OnContinueGame += startGame;
		GameEvents.OnEndGame += startGame;
		GameEvents.OnGameOver += endGame;

		GameEvents.OnLevelUp += levelUp;

		// Both pause events share one handler that writes the bool straight into timeScale.
		GameEvents.OnPauseGame += HandleOnPauseTime;
		GameEvents.OnPauseTime += HandleOnPauseTime;

		InventoryEvents.OnAddItem += HandleOnAddItem;

		TutorialEvents.OnTutorialStart += startTutorial;
		TutorialEvents.OnTutorialEnd += endTutorial;
	}

	// Use this for initialization
	void Start () {
		// Applies the saved mute setting to the music source, then freezes time if the first scene
		// is Office.
		toggleAudio(MuteMusic);
		initialPause();
		
		//Social Init
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		// Play Games is initialized and activated before SocialAuthenticate, so Social.localUser
		// is the Play Games user when Authenticate is called.
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		
		SocialAuthenticate();

		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

		// Starts from platform support and is later overwritten by the ReadyForRecording event.
		CanRecord = Everyplay.IsSupported();
		Everyplay.Initialize();
	}

	void HandleOnAddItem (PlayerItem item)
	{
		// Picking up an item freezes time outside the tutorial, while tutorial play keeps running.
		if (!GameManager.InTutorial) {
			pauseTime = true;
		}
	}
	
	void startGame() {
		pauseTime = false;
		InGame = true;

		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart, "Office");
	}
	void levelUp(int level) {
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Game:LevelUp:"+level);
	}
	void endGame() {
		pauseTime = true;
		InGame = false;
		startScreenshotTaken = false;

		// Runs under 300 report as Fail and the rest as Complete: 299 is a fail, 300 a completion,
		// and both carry the distance as the score.
		if (StatsManager.instance.DistanceTraveled < 300) {
			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail, "Office", StatsManager.instance.DistanceTraveled);
		}
		else {
			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, "Office", StatsManager.instance.DistanceTraveled);
		}

	}

	void startTutorial() {
		InTutorial = true;
	}

	void endTutorial() {
		InTutorial = false;
		// Finishing the tutorial always loads the Office scene.
		LoadLevel(Scene.Office);
	}

	void HandleOnPauseTime(bool pause)
	{
		pauseTime = pause;
	}

	public void SocialAuthenticate() {
		// The guard blocks overlapping or repeated sign-in attempts, but Facebook init below runs
		// on every call.
		if (!isSocialAuthenticating && !SocialSignedIn) {
			isSocialAuthenticating = true;
			
			Social.localUser.Authenticate(afterSocialAuthenticate);
		}

		FB.Init(facebookStarted, null, null);
	}

	void facebookStarted ()
	{
		if (FB.IsInitialized) {
			FB.ActivateApp();
			FB.Mobile.ShareDialogMode = ShareDialogMode.NATIVE;
		}
	}

	void afterSocialAuthenticate(bool success) {

		// Clearing the flag lets a failed attempt be retried through SocialAuthenticate before the
		// result is broadcast.
		isSocialAuthenticating = false;
		SocialSignedIn = success;
		GameEvents.SocialSignedIn(SocialSignedIn);
	}

	void onReadyForRecording (bool enabled)
	{
		CanRecord = enabled;
	}

	void initialPause() {
		// Only the Office scene starts frozen; startGame releases it on OnGameLive.
		if (Application.loadedLevelName == "Office") {
			pauseTime = true;
		}
	}

	void toggleAudio(bool mute) {
		if (mute) {
			audioSource.Stop();
		} else {
			audioSource.Play();
		}
	}

    public void LoadLevel(Scene scene)
    {
        LoadLevel(scene.ToString());
    }

	public void LoadLevel(string name)
    {
		// Remembered for LoadLastLevel, so Restart records the current scene as the last one.
		lastScene = Application.loadedLevelName;
		// Unpausing here keeps a pause from carrying into the new scene, and initialPause
		// reapplies one for Office.
		pauseTime = false;
		InGame = false;
		
		StartCoroutine(InnerLoad(name));
	}

	public void Restart() {
		LoadLevel(Application.loadedLevelName);
	}

	public void LoadLastLevel() {
		// If LoadLevel has never been called, this falls back to Office.
		if (lastScene == null) {
			LoadLevel(Scene.Office);
		}
		else {
			LoadLevel(lastScene);
		}
	}

	IEnumerator InnerLoad(string name) {
		// The Loading scene is shown for at least one frame, and the second yield lets the target
		// scene finish loading before initialPause checks its name.
		Application.LoadLevel("Loading");
		yield return null;
		Application.LoadLevel(name);
		yield return null;
		
		initialPause();
	}
}
