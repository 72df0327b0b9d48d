// Stand-in for the ad service: logs the interstitials it is asked to show, and answers video queries with no video
// unless a test makes one available. A rewarded video for double coins (6) plays at once and grants the reward.
using UnityEngine;

public class ZenvirixCMS
{
	static ZenvirixCMS instance;
	public static ZenvirixCMS Instance { get { return instance ?? (instance = new ZenvirixCMS ()); } }

	/// <summary>Whether a rewarded video is ready; only a test sets it.</summary>
	public bool videoAvailable;

	public void ShowInterstitial (int id)
	{
		Debug.Log ("Ads: interstitial " + id);
	}

	public void IsVideoRewardAvailable (int id)
	{
		Debug.Log ("Ads: video " + id + (videoAvailable ? " available" : " not available"));
		if (MiniGameManager.Instance != null) MiniGameManager.Instance.WatchVideoAvailability (videoAvailable);
	}

	public void ShowVideoReward (int id)
	{
		Debug.Log ("Ads: rewarded video " + id + " watched");
		if (id == 6 && MiniGameManager.Instance != null) MiniGameManager.Instance.DoubleMoney ();
	}
}
