/*
 * Shows an Android AdMob smart banner at the bottom center unless ads are disabled, either by the
 * inspector flag or by the stored "MrFrogPaidApp" preference being "true". When autorefresh is set
 * it refreshes the banner on a timer, and it destroys the banner on quit; every ad call first
 * checks disableAdMob.
 */
using UnityEngine;

public class MrFrogAdMob : MonoBehaviour {

	public bool testing = false;
	public bool disableAdMob = false;
	public bool autorefresh = false;
	public string admobID = "YOUR_ADMOB_PUBLISHER_ID";
	public float AdRefreshRate = 30f;
	float AdRefreshTimer = 0f;
	
	// Use this for initialization
	void Awake () {
		//Paid apps bypass admob
		if(PlayerPrefs.GetString("MrFrogPaidApp") == "true"){
			disableAdMob = true;
		}
		
		if (!disableAdMob) {
			AdMobAndroid.init (admobID);
			
			if (testing) {
				// Test mode forces a 10 second refresh, overriding the inspector value.
				AdRefreshRate = 10.0f;
				AdMobAndroid.setTestDevices(new string[] { "YOUR_TEST_DEVICE_ID"} );
			}
			AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!disableAdMob && autorefresh) {
			AdRefreshTimer += Time.deltaTime;
			
			// The timer resets only after a refresh, so with a rate of 30 a refresh fires on the
			// first frame whose accumulated time passes 30 seconds.
			if (AdRefreshTimer > AdRefreshRate) {
				RefreshAd ();
				AdRefreshTimer = 0f;
			}
		}
	}
	
	void RefreshAd(){
		if (!disableAdMob) {
			AdMobAndroid.refreshAd ();
		}
	}
	
	public void Hide(){
		if (!disableAdMob) {
			AdMobAndroid.hideBanner (true);
		}
	}
		
	public void Show(){
		if (!disableAdMob) {
			AdMobAndroid.hideBanner (false);
		}
	}
	
	void OnApplicationQuit(){
		if (!disableAdMob) {
			AdMobAndroid.destroyBanner ();
		}
	}
	
}
