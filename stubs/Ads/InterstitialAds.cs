// Stand-in for the ad service on the ads object: shows no ad, logs and counts the asks.
using UnityEngine;

public class InterstitialAds : MonoBehaviour {
	public int asks;

	public virtual void ShowInterstitialAd() {
		asks++;
		Debug.Log("Interstitial ad asked for");
	}
}
