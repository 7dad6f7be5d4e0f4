using UnityEngine;
using UnityEngine.UI;

public class RateModal : MonoBehaviour {
	
	[SerializeField] private Button rateNowButton;
	[SerializeField] private Button laterButton;
	[SerializeField] private Button neverButton;
	
	private void Awake(){
		rateNowButton.onClick.AddListener(nowButtonClicked);
		laterButton.onClick.AddListener(laterButtonClicked);
		neverButton.onClick.AddListener(neverButtonClicked);
	}
	
	private void nowButtonClicked(){
		#if UNITY_ANDROID
			Application.OpenURL(StatsManager.GetSetting("rate_url_android", "market://details?id=com.fennelix.cubicle"));
		#elif UNITY_IOS
			Application.OpenURL(StatsManager.GetSetting("rate_url_ios", "http://fennelix.example"));
		#endif
		StatsManager.instance.SaveData.Rated = true;
		StatsManager.instance.Save();
		this.gameObject.SetActive(false);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Rate:Now");
	}
	
	private void laterButtonClicked(){
		StatsManager.instance.SaveData.PushReviewTime(StatsManager.GetSetting("rate_later_days", 2));
		StatsManager.instance.Save();
		this.gameObject.SetActive(false);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Rate:Later");
	}
	
	private void neverButtonClicked(){
		StatsManager.instance.SaveData.Rated = true;
		StatsManager.instance.Save();
		this.gameObject.SetActive(false);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Rate:Never");
	}
}
