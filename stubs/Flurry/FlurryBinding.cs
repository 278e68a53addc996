// Stand-in for the Flurry analytics plug-in's FlurryBinding: notes each event on the console; nothing is sent.
using UnityEngine;

public class FlurryBinding
{
	public static void logEvent(string eventName, bool isTimed) { Debug.Log("FlurryBinding.logEvent(" + eventName + ", timed: " + isTimed + ")"); }
}
