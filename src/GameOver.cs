using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using GameAnalyticsSDK;

public class GameOver : MonoBehaviour {
	
	[SerializeField] private Text phrase;
	[SerializeField] private Text distance;
	[SerializeField] private Text distanceBest;
	[SerializeField] private Text takedowns;
	[SerializeField] private Text takedownsBest;
	
	[SerializeField] private Text payDayMessage;
	[SerializeField] private Text facebookRewardDisplay;
	[SerializeField] private Text everyplayRewardDisplay;
	
	[SerializeField] private GameObject newDistanceBest;
	[SerializeField] private GameObject newTakedownsBest;
	
	[SerializeField] private Button tryAgainButton;
	[SerializeField] private Button settingsButton;
	[SerializeField] private Button facebookButton;
	[SerializeField] private Button twitterButton;
	[SerializeField] private Button everyplayButton;
	[SerializeField] private Button leaderboardButton;
	[SerializeField] private Button statsOpenButton;
	
	[SerializeField] private TextAsset gameOverScript;

	[SerializeField] private Image screenshot;
	
	[SerializeField] private RectTransform titlePanel;
	[SerializeField] private RectTransform actionPanel;
	[SerializeField] private RectTransform leftNavPanel;
	[SerializeField] private RectTransform rightNavPanel;
	
	private int maxEarnings = 10;
	private int maxDistance = 1000;
	private int maxTakedowns = 50;
	
	private string[] phraseOptions;
	
	private int facebookPostReward;
	private int everyplayPostReward;

	private Dictionary<RectTransform, Vector2> uiOnPosition;
	private Dictionary<RectTransform, Vector2> uiOffPosition;
	
	private void Awake(){
		tryAgainButton.onClick.AddListener(clickTryAgain);
		facebookButton.onClick.AddListener(clickFacebook);
		twitterButton.onClick.AddListener(clickTwitter);
		everyplayButton.onClick.AddListener(clickEveryplay);
		leaderboardButton.onClick.AddListener(clickLeaderboards);
		settingsButton.onClick.AddListener(clickSettings);
		statsOpenButton.onClick.AddListener(clickStats);
		
		uiOnPosition = new Dictionary<RectTransform, Vector2>();
		uiOnPosition.Add(titlePanel, titlePanel.anchoredPosition);
		uiOnPosition.Add(actionPanel, actionPanel.anchoredPosition);
		uiOnPosition.Add(leftNavPanel, leftNavPanel.anchoredPosition);
		uiOnPosition.Add(rightNavPanel, rightNavPanel.anchoredPosition);
		
		uiOffPosition = new Dictionary<RectTransform, Vector2>();
		uiOffPosition.Add(titlePanel, titlePanel.anchoredPosition + new Vector2(0f, 400));
		uiOffPosition.Add(actionPanel, actionPanel.anchoredPosition + new Vector2(0f, -400f));
		uiOffPosition.Add(leftNavPanel, leftNavPanel.anchoredPosition + new Vector2(-300f, 0f));
		uiOffPosition.Add(rightNavPanel, rightNavPanel.anchoredPosition + new Vector2(300f, 0f));
		
		phraseOptions = Utils.GetScript(gameOverScript);
	}
	
	private void OnEnable(){
		UIEvents.OnShowGameOver += toggleDisplay;
		
		leaderboardButton.gameObject.SetActive(UnityEngine.Social.localUser.authenticated);
		if(StatsManager.instance){
			
			facebookPostReward = StatsManager.GetSetting("reward_facebook_post", 50);
			facebookRewardDisplay.text = facebookPostReward.ToString();
			
			everyplayPostReward = StatsManager.GetSetting("reward_everyplay_upload", 25);
			everyplayRewardDisplay.text = everyplayPostReward.ToString();
			
			distance.text = StatsManager.instance.DistanceTraveled.ToString("n0");
			takedowns.text = StatsManager.instance.TakeDownCount.ToString("n0");
			
			if(StatsManager.instance.DistanceBestAchieved){
				distanceBest.gameObject.SetActive(false);
				newDistanceBest.SetActive(true);
			}
			else{
				distanceBest.gameObject.SetActive(true);
				distanceBest.text = "Best " + StatsManager.instance.DistanceBest.ToString("n0");
				newDistanceBest.SetActive(false);
			}
			
			if(StatsManager.instance.TakeDownBestAchieved){
				takedownsBest.gameObject.SetActive(false);
				newTakedownsBest.SetActive(true);
			}
			else{
				takedownsBest.gameObject.SetActive(true);
				takedownsBest.text = "Best " + StatsManager.instance.TakeDownBest.ToString("n0");
				newTakedownsBest.SetActive(false);
			}
			
			if(phrase && phraseOptions.Length > 0){
				phrase.text = phraseOptions[UnityEngine.Random.Range(0, phraseOptions.Length)];
			}
			
			everyplayButton.gameObject.SetActive(GameManager.instance.CanRecord);
			addPay();
		}
	}
	
	private void OnDisable(){
		UIEvents.OnShowGameOver -= toggleDisplay;
	}

	private void Update () {
		if(Input.GetButtonDown("Submit") || Input.GetKey(KeyCode.Escape)){
			clickTryAgain();
		}
		if(Input.GetButtonDown("Fire1")){
			clickEveryplay();
		}
		if(Input.GetButtonDown("Fire2") && facebookButton.interactable){
			clickFacebook();
		}
	}
	
	private void toggleDisplay(bool visible){
		if(visible){
			StartCoroutine(Utils.AnimateUI(titlePanel, uiOnPosition[titlePanel], 40));
			StartCoroutine(Utils.AnimateUI(actionPanel, uiOnPosition[actionPanel], 40));
			StartCoroutine(Utils.AnimateUI(rightNavPanel, uiOnPosition[rightNavPanel], 40));
			StartCoroutine(Utils.AnimateUI(leftNavPanel, uiOnPosition[leftNavPanel], 40));
			
		}else{
			StartCoroutine(Utils.AnimateUI(titlePanel, uiOffPosition[titlePanel], 40));
			StartCoroutine(Utils.AnimateUI(actionPanel, uiOffPosition[actionPanel], 40));
			StartCoroutine(Utils.AnimateUI(rightNavPanel, uiOffPosition[rightNavPanel], 40));
			StartCoroutine(Utils.AnimateUI(leftNavPanel, uiOffPosition[leftNavPanel], 40));
		}
	}
	
	private void addPay(){
		int maxEarnings = 40;
		int distanceGreenbacks = Mathf.Clamp(Mathf.FloorToInt(StatsManager.instance.DistanceTraveled * maxEarnings/2000f) , 0, maxEarnings);
		int takedownGreenbacks = Mathf.Clamp(Mathf.FloorToInt(StatsManager.instance.TakeDownCount * maxEarnings/100f) , 0, maxEarnings);
		int greenbackEarned = (distanceGreenbacks + takedownGreenbacks);
		
		payDayMessage.gameObject.SetActive(true);
		if(greenbackEarned > 1){
			payDayMessage.text = "Pay Day! You earned " + greenbackEarned.ToString() + " Greenbacks!";
		}
		else if(greenbackEarned == 1){
			payDayMessage.text = "Pay Day! You earned a Greenback!";
		}
		else{
			payDayMessage.text = "Clerical error. Paycheck sent to Norman in accounting.";
		}
		
		StartCoroutine(PayCheck(greenbackEarned));
	}
	
	private IEnumerator PayCheck(int greenbackEarned){
		yield return StartCoroutine(Utils.WaitForRealSeconds(0.5f));
		if(Soomla.Store.SoomlaStore.Initialized){
			Soomla.Store.StoreInventory.GiveItem("currency_greenbacks", greenbackEarned);
			GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "greenbacks", greenbackEarned, "Gameplay", "PayDay");
		}
	}

	private void clickTryAgain(){
		GameManager.instance.LoadLevel(Scene.Office);
		GameAnalytics.NewDesignEvent("Game:Button:TryAgain");
	}
	
	private void clickEveryplay(){
		if(GameManager.instance.CanRecord && Everyplay.IsSupported())
		{
			Everyplay.ShowSharingModal();
			GameAnalytics.NewDesignEvent("Social:Everyplay:Post");
		}
	}
	
	private void clickLeaderboards(){
		UnityEngine.Social.Active.ShowLeaderboardUI();
		GameAnalytics.NewDesignEvent("Social:Standings:Leaderboard");
	}
	
	private void clickSettings(){
		UIEvents.ShowSettings(true);
		toggleDisplay(false);
	}
	
	private void clickStats(){
		toggleDisplay(false);
		UIEvents.ShowStats(true);
	}
	

	private void clickFacebook(){
		facebookButton.interactable = false;
		publishToFacebook(new Uri("http://fennelix.example/images/cr/cubicle-run-promo.png"));
	}
	
	private void publishToFacebook(Uri picLink){
		facebookButton.interactable = false;
		Uri uri = new Uri("http://fennelix.example/games/cubicle");
		string title = "I just scored " + StatsManager.instance.TakeDownCount.ToString("n0") + " takedowns and traveled " + StatsManager.instance.DistanceTraveled.ToString("n0") + "m on Cubicle Run!";
		string message = "Click the link to download the game for free on your mobile phone.";
		
		if(StatsManager.GetSetting("facebook_force_native_android", true)){
			Facebook.Unity.FB.Mobile.ShareDialogMode = Facebook.Unity.ShareDialogMode.NATIVE;
		}

		Facebook.Unity.FB.ShareLink(uri, title, message, picLink, afterPublishToFacebook);
	}
	
	private void afterPublishToFacebook(Facebook.Unity.IShareResult result){
		if(!result.Cancelled && String.IsNullOrEmpty(result.Error)){
			#if !UNITY_EDITOR
				Soomla.Store.StoreInventory.GiveItem("currency_greenbacks", facebookPostReward);
				GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "greenbacks", facebookPostReward, "Social", "PostScoreFB");
			#endif
			
			GameAnalytics.NewDesignEvent("Social:Facebook:Post");
			facebookButton.interactable = false;
		}
		else if(result.Cancelled){
			facebookButton.interactable = true;
			GameAnalytics.NewDesignEvent("Social:Facebook:Cancel");
		}
		else if(!String.IsNullOrEmpty(result.Error)){
			facebookButton.interactable = true;
			Debug.LogWarning("CUBICLE RUN: facebook error: " + result.Error);
			GameEvents.ShowError(result.Error);
			GameAnalytics.NewDesignEvent("Social:Facebook:Cancel");
		}
	}

	private void clickTwitter(){
		var message = "I just scored " + StatsManager.instance.TakeDownCount.ToString("n0") + " takedowns and traveled " + StatsManager.instance.DistanceTraveled.ToString("n0") + "m on Cubicle Run by @fennelix! Try it free http://fennelix.example/games/cubicle";
		var url = "https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(message, System.Text.Encoding.ASCII).Replace("+", "%20");
		Application.OpenURL(url);
		GameAnalytics.NewDesignEvent("Social:Twitter:Post");
	}
	
}
