// Stand-in for the GREE social platform component on the scene's __GREE object: notes the leaderboard request on the
// console and shows nothing.
using UnityEngine;

public class GreePlatform : MonoBehaviour
{
	public void ShowLeaderBoard() { Debug.Log("GREE: show leaderboard: service not reachable"); }
}
