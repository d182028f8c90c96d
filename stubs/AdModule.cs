// Stand-in for the ad network's AdModule: ads load at once and nothing is shown but a line.
using UnityEngine;

public class AdModule
{
	public static AdModule Instance { get; } = new AdModule();
	bool _rewardedLoaded;

	// An interstitial loads at once; nothing in the game shows one.
	public void RequestInterstitial() { }
	public void RequestRewardBasedVideo() { _rewardedLoaded = true; }
	public bool IsRewardedLoaded() => _rewardedLoaded;
	public void ShowRewardBasedVideo()
	{
		Debug.Log("Ad: rewarded video shown");
		_rewardedLoaded = false;
	}
}
