// Stand-in for the Facebook plug-in component on the scene's FacebookControl object: notes each request on the console
// and answers the game as the service does when it cannot be reached (no post made, the page not liked).
using UnityEngine;

public class FacebookControl : MonoBehaviour
{
	public void PostMyScoreArcade(float score) { Debug.Log("Facebook: post arcade score " + score + ": service not reachable"); }

	public void PostMyScoreEndless(float score) { Debug.Log("Facebook: post endless score " + score + ": service not reachable"); }

	public void HasUserLikedFacebookPage()
	{
		Debug.Log("Facebook: like check: service not reachable");
		GameObject.Find("GameControl").SendMessage("UserLikesFacebookPage", false);
	}
}
