// Stand-in for the Chartboost plug-in for Android (ChartBoostAndroid): notes each request on the console and serves
// no interstitial and no "More Apps" page.
using UnityEngine;

public class ChartBoostAndroid
{
	public static void cacheInterstitial(string location) { Debug.Log("ChartBoostAndroid.cacheInterstitial(" + location + ")"); }

	public static void showInterstitial(string location) { Debug.Log("ChartBoostAndroid.showInterstitial(" + location + "): no ad served"); }

	public static void cacheMoreApps() { Debug.Log("ChartBoostAndroid.cacheMoreApps"); }

	public static void showMoreApps() { Debug.Log("ChartBoostAndroid.showMoreApps: nothing served"); }
}
