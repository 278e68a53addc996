// Stand-in for Prime31's AdMob plug-in for Android (AdMobAndroid, AdMobAndroidAd, AdMobAdPlacement): notes each
// request on the console and serves no ad.
using UnityEngine;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BottomCenter }

public class AdMobAndroid
{
	public static void init(string publisherId) { Debug.Log("AdMobAndroid.init(" + publisherId + "): no ads served"); }

	public static void setTestDevices(string[] testDevices) { Debug.Log("AdMobAndroid.setTestDevices(" + string.Join(", ", testDevices) + ")"); }

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { Debug.Log("AdMobAndroid.createBanner(" + type + ", " + placement + "): no banner"); }

	public static void refreshAd() { Debug.Log("AdMobAndroid.refreshAd"); }

	public static void hideBanner(bool shouldHide) { Debug.Log("AdMobAndroid.hideBanner(" + shouldHide + ")"); }

	public static void destroyBanner() { Debug.Log("AdMobAndroid.destroyBanner"); }
}
