using UnityEngine;
using System.Collections;

/// <summary>
/// Turns earned Tapjoy points into game coins by first spending the points on Tapjoy, then adding
/// the same amount as coins once the spend succeeds.
/// </summary>
[System.Serializable]
public class TapjoyControl : MonoBehaviour {

	public bool connectSuccessful = false;

	public string appID;
	public string secretKey;
	public int myTapCoins = 0;
	public System.Collections.Generic.Queue<int> coinsToAddAfterSuccessfulSpend = new System.Collections.Generic.Queue<int>(); // one amount per spend, in order
	
	/// <summary>
	/// Handlers are added here and removed in OnDisable so a disabled or destroyed object receives
	/// no callbacks.
	/// </summary>
	public void OnEnable()
	{
		TapjoyPlugin.connectCallSucceeded += ConnectionSuccess;
		TapjoyPlugin.connectCallFailed += ConnectionFailure;
		TapjoyPlugin.tapPointsEarned += TapPointsEarned;
		TapjoyPlugin.getTapPointsSucceeded += GetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed += GetTapPointsFailed;
		TapjoyPlugin.spendTapPointsSucceeded += SpendTapPointsSuccess;
		TapjoyPlugin.spendTapPointsFailed += SpendTapPointsFailed;
	}
	
	public void OnDisable()
	{
		TapjoyPlugin.connectCallSucceeded -= ConnectionSuccess;
		TapjoyPlugin.connectCallFailed -= ConnectionFailure;
		TapjoyPlugin.tapPointsEarned -= TapPointsEarned;
		TapjoyPlugin.getTapPointsSucceeded -= GetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed -= GetTapPointsFailed;
		TapjoyPlugin.spendTapPointsSucceeded -= SpendTapPointsSuccess;
		TapjoyPlugin.spendTapPointsFailed -= SpendTapPointsFailed;
	}

	public void ConnectionSuccess() {

		if (DebugMode.DEBUG) Debug.Log ("TAPJOY CONNECTION SUCCESSFUL!");
		connectSuccessful = true; // Used in bringing the app back from the background - checking for daily reward
	}
	
	public void ConnectionFailure() {
		connectSuccessful = false;

		if (DebugMode.DEBUG) Debug.Log ("TapJoy Connection FAILED");
	}
	
	// Use this for initialization
	public void Start () {

		TapjoyPlugin.RequestTapjoyConnect(appID, secretKey);

		if (DebugMode.DEBUG)
			TapjoyPlugin.EnableLogging(true);
		else
			TapjoyPlugin.EnableLogging(false);

	}

	public void SpendTapPointsSuccess(int _points) {
		
		if (DebugMode.DEBUG) Debug.Log ("TapjoyControl : SpendTapPointsSuccess : " + _points);
	
		// YES - Let the game add ta Tappoints
		GameObject.Find ("GameControl").SendMessage("AddTapjoyCoins",coinsToAddAfterSuccessfulSpend.Dequeue());
		
		// The Spend function deducts the points from the returned get points json
		// Not a synchronous request flow, as we want to be sure the spend request has succesfully completed
		int queryPoints = TapjoyPlugin.QueryTapPoints();
		if (DebugMode.DEBUG) Debug.Log ("Tappoints - after spent: " + queryPoints);
			
			// Try deduct the points from the GAME balance - i.e. add the coins now
			TapjoyPlugin.GetTapPoints();
		}


	public void SpendTapPointsFailed() {
		if (DebugMode.DEBUG) Debug.Log ("TapjoyControl : SpendTapPointsFailed ");
		// A failed spend drops the held amount, so no coins are added for it.
		coinsToAddAfterSuccessfulSpend.Dequeue();
		
	}

	public void GetTapPointsSucceeded(int _points) {
		
		
		if (DebugMode.DEBUG) Debug.Log ("TapjoyControl : GET TAP POINTS SUCCEEDED : " + _points);
		myTapCoins = _points;

		// A zero balance stops the loop of get, spend and get again.
		if (myTapCoins > 0)
			TapPointsEarned(_points);
	}

	public void GetTapPointsFailed() {

		if (DebugMode.DEBUG) Debug.Log ("TapjoyControl : GET TAP POINTS FAILED!");

	}

	// Called when the app regains focus - we want to reconnect silently
	public void OnApplicationPause (bool _paused) {
	
		// returning to app and we currently have a connection (use cached PP for now, consider re-connecting)
		if (!_paused && Application.platform == RuntimePlatform.Android) {

		if (!connectSuccessful)  {
			if (DebugMode.DEBUG) Debug.Log ("Retrying TapJoy Connection");
			TapjoyPlugin.RequestTapjoyConnect(appID, secretKey); 
		}
		else
		{
				if (DebugMode.DEBUG) Debug.Log ("Requesting Daily Reward");

			// Call GetTapPoints, required for the daily reward to get awarded
			TapjoyPlugin.GetTapPoints();
		}
			
		}

	}
	
	/// <summary>
	/// The earned amount is held until the spend succeeds, so coins are only added for points that
	/// were actually deducted.
	/// </summary>
	public void TapPointsEarned(int _points) {
		
		// SAVE THIS NUMBER FOR LATER (WE WANT TO ADD THE COINS AFTER DEDUCTING THEM)
		coinsToAddAfterSuccessfulSpend.Enqueue(_points);
		
		if (DebugMode.DEBUG) Debug.Log ("TapJoyPointsAwarded: " + _points);
		
		int queryPoints = TapjoyPlugin.QueryTapPoints();

		if (DebugMode.DEBUG) Debug.Log ("QueryTappoints: " + queryPoints);

		// We have to deduct the points now, they are held in a cache.
		// SPENDTAPPOINTS CALLS BACK WITH THIS NUMBER ON SUCCESS
		TapjoyPlugin.SpendTapPoints(_points);
		

	}

	public IEnumerator ShowOffers(float _delay)
	{
		if (DebugMode.DEBUG) Debug.Log ("TapJoy ShowOffers in (" + _delay + ") seconds");

		yield return new WaitForSeconds(_delay);

		TapjoyPlugin.ShowOffers();
	}

	public void ShowOffers()
	{
		if (DebugMode.DEBUG) Debug.Log ("TapJoy ShowOffers()");
		
		TapjoyPlugin.ShowOffers();
	}
} // END CLASS
