using UnityEngine;

public class adMobScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
			
		    // Initialize first, then show a banner at the bottom center.
		    AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
			AdMobAndroid.createBanner(AdMobAndroidAd.ADMOB_BANNER, AdMobAdPlacement.BOTTOM_CENTER);		
			
	}
	
	// Update is called once per frame
	void Update () {
				
	}
}
