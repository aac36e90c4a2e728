// Plain stand-in for the ad SDKs' example components (Chartboost, Unity Ads): interstitials print; a rewarded video
// plays to its end (in real time, as a native ad would) and then sends VideoWatch(Reward) to RewardReceiver; while
// one plays (on either network), a second show is refused, as the screen holds one video at a time.
using System.Collections;
using UnityEngine;

public abstract class RewardedVideoAd : MonoBehaviour
{
	public GameObject RewardReceiver;
	public int Reward;
	const float VideoLength = 1f;
	bool playing;

	protected void PlayRewardedVideo(string network)
	{
		foreach (RewardedVideoAd ad in FindObjectsOfType(typeof(RewardedVideoAd)))
			if (ad.playing) { Debug.Log("[" + network + "] rewarded video refused: one is playing"); return; }
		playing = true;
		Debug.Log("[" + network + "] rewarded video playing");
		StartCoroutine(Play(network));
	}

	IEnumerator Play(string network)
	{
		float end = Time.unscaledTime + VideoLength;
		while (Time.unscaledTime < end) yield return null;
		playing = false;
		Debug.Log("[" + network + "] rewarded video finished, reward " + Reward);
		RewardReceiver.SendMessage("VideoWatch", Reward);
	}
}

public class ChartboostExampleMy : RewardedVideoAd
{
	public void CacheInterstitial() { Debug.Log("[chartboost] interstitial cached"); }

	public void ShowInterstitial() { Debug.Log("[chartboost] interstitial shown"); }

	public void ShowMoreApps() { Debug.Log("[chartboost] more apps shown"); }

	public void ShowRewardedVideo() { PlayRewardedVideo("chartboost"); }
}

public class UnityAdsExample : RewardedVideoAd
{
	public void ShowRewardedAd() { PlayRewardedVideo("unity ads"); }
}
