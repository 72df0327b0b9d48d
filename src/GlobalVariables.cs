using System.Collections.Generic;

/// <summary>
/// Game-wide flags shared by the pet and the mini-games, with the analytics hook.
/// </summary>
public static class GlobalVariables
{
	public static bool adDisplayed;
	public static bool doubleCoinsBought;
	public static bool removeAdsBought;
	public static bool showZenvirixBanner;
	public static bool nativeAdsAllowed;
	public static bool petIsSleeping;
	public static int chosenMiniGameMusic = 1;
	public static string priceDoubleCoins = string.Empty;

	public static void FlurryEvent (string category, string name, string value)
	{
		FlurryAgent.LogEvent (category, new Dictionary<string, string> { { name, value } });
	}
}
