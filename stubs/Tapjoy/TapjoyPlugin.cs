// Stand-in for the Tapjoy plug-in (TapjoyPlugin): notes each request on the console. There is no Tapjoy service, so
// connecting, reading and spending points answer with the failure events, the balance is 0 and no offer is shown.
using System;
using UnityEngine;

public class TapjoyPlugin
{
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;
	public static event Action<int> tapPointsEarned;
	public static event Action<int> getTapPointsSucceeded;
	public static event Action getTapPointsFailed;
	public static event Action<int> spendTapPointsSucceeded;
	public static event Action spendTapPointsFailed;

	public static void RequestTapjoyConnect(string appID, string secretKey)
	{
		Debug.Log("TapjoyPlugin.RequestTapjoyConnect(" + appID + "): no Tapjoy service");
		connectCallFailed?.Invoke();
	}

	public static void EnableLogging(bool enable) { Debug.Log("TapjoyPlugin.EnableLogging(" + enable + ")"); }

	public static void GetTapPoints()
	{
		Debug.Log("TapjoyPlugin.GetTapPoints: no Tapjoy service");
		getTapPointsFailed?.Invoke();
	}

	public static int QueryTapPoints()
	{
		Debug.Log("TapjoyPlugin.QueryTapPoints: 0, no currency served");
		return 0;
	}

	public static void SpendTapPoints(int points)
	{
		Debug.Log("TapjoyPlugin.SpendTapPoints(" + points + "): no Tapjoy service");
		spendTapPointsFailed?.Invoke();
	}

	public static void ShowOffers() { Debug.Log("TapjoyPlugin.ShowOffers: no offers served"); }
}
