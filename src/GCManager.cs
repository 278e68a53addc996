// The leaderboard/achievement service's scene object ("_GCManager"); GameControl only looks it up.
using UnityEngine;

public class GCManager : MonoBehaviour {
}
