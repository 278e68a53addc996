// Stand-in for the Twitter plug-in component on the scene's TwitterControl object: notes each request on the console
// and answers the game as the service does when it cannot be reached (the post fails, the user does not follow).
using UnityEngine;

public class TwitterControl : MonoBehaviour
{
	public void PostArcadeScore(float score) { Post("arcade", score); }

	public void PostEndlessScore(float score) { Post("endless", score); }

	void Post(string mode, float score)
	{
		Debug.Log("Twitter: post " + mode + " score " + score + ": service not reachable");
		GameObject.Find("GameControl").SendMessage("TwitterPostFailed");
	}

	public void HasUserFollowedTwitterPage()
	{
		Debug.Log("Twitter: follow check: service not reachable");
		GameObject.Find("GameControl").SendMessage("UserFollowsTwitterPage", false);
	}
}
