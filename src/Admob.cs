using UnityEngine;

/// <summary>
/// Requests and shows a banner on start, and shows an interstitial as soon as one finishes loading.
/// </summary>
public class Admob : MonoBehaviour {

	private const string AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
	private const string INTERSTITIAL_ID = "ca-app-pub-0000000000000000/1111111111";

	public static AdMobPlugin admob;
	// Use this for initialization
	void Start () {
		 admob = GetComponent<AdMobPlugin> ();
		admob.CreateBanner(AD_UNIT_ID, AdMobPlugin.AdSize.SmartBanner, false, INTERSTITIAL_ID, false); 
	    
	    admob.RequestAd (); 
		// display your banners
		admob.ShowBanner(); 
	}
	
	// Update is called once per frame
	void Update () {
		// Once Quit.isQuit is set, the interstitial handler is unsubscribed every frame so no ad
		// pops up while quitting.
		if (Quit.isQuit) {
		   OnDisable(); 
		} 
	}

	void OnEnable() {
		AdMobPlugin.InterstitialLoaded += HandleInterstitialLoaded;
	}
	
	void OnDisable() {
		AdMobPlugin.InterstitialLoaded -= HandleInterstitialLoaded;
	}

	void HandleInterstitialLoaded () {
		// Runs inside the load event, so the interstitial appears the moment it is ready.
		admob.ShowInterstitial(); // Will display immediately as we're calling this from the Event Handler
   }

}
