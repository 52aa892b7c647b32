// Stands in for the AdMob plug-in, which can't be had here. There is no ad network: each call prints a
// line and is kept for tests, and a requested interstitial counts as loaded at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour {
	public enum AdSize { SmartBanner }

	public static event Action InterstitialLoaded;
	public readonly List<string> calls = new List<string>();

	void Say(string call) {
		calls.Add(call);
		Engine.Log(this, call);
	}

	public void CreateBanner(string adUnitId, AdSize adSize, bool isTopPosition, string interstitialId, bool isTestDevice) => Say("banner created");
	public void RequestAd() => Say("banner requested");
	public void ShowBanner() => Say("banner shown");

	public void RequestInterstitial() {
		Say("interstitial requested");
		InterstitialLoaded?.Invoke();
	}

	public void ShowInterstitial() => Say("interstitial shown");
}
