/*
 * Starts the ad plugin and caches ads once, then shows an ad and resets MainMenu.timeAd whenever
 * it reaches 450 seconds.
 */
using UnityEngine;

public class ChartBoosrAndroid : MonoBehaviour {

	void Start () {
		ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE",true);
		ChartBoostAndroid.onStart();
		ChartBoostAndroid.cacheInterstitial(null);
		ChartBoostAndroid.cacheMoreApps();
	}
	
	void Update(){
		if(MainMenu.timeAd >= 450){
			MainMenu.timeAd = 0;
			AdBuddizBinding.showAd();
		}
	}

}
