// Stand-in for the Apsalar analytics plug-in: notes each event on the console; nothing is sent.
using UnityEngine;

public class Apsalar
{
	public static void SendEvent(string name) { Debug.Log("Apsalar.SendEvent(" + name + ")"); }
}
