using UnityEngine;

// This class is a central repository of the values we're going to use to categorize our analytics.
public class  AnalyticsItemType
{
	//item type
	public const string gameplay = "Gameplay";
	public const string ad = "Ad";
	public const string achievement = "Achievement";
	public const string social = "Social";
	/// <summary>
	/// Field name and value differ: reports group these under "Items", not buy_item.
	/// </summary>
	public const string buy_item = "Items"; //item_type
	public const string buy_greenbacks = "Greenbacks";
	public const string iap = "IAP";
}
