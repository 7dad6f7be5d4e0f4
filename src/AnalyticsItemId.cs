using UnityEngine;

// This class is all about identifying EVERY unique visual UI element in our game. These are all the labels,
// the groups, everything we can identify and want to track as an individual item.
public class AnalyticsItemId
{
	//item id
	public const string payday = "PayDay";
	/// <summary>
	/// Each value must stay unique; a duplicate or changed string merges or splits an action's
	/// reported history.
	/// </summary>
	public const string post_facebook = "PostScoreFB";
	public const string post_twitter = "PostScoreTwitter";
	public const string email = "EmailSignup";
	public const string post_replay = "PostReplay";
	public const string unity_reward_ad = "WatchUnityRewardAd";
}
