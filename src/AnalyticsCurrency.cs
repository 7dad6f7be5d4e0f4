using UnityEngine;

/// <summary>
/// Analytics records the string value, so renaming fields leaves reporting unchanged.
/// </summary>
public class AnalyticsCurrency
{
	//virtual currency type 
	public const string game_currency = "greenbacks";
}
