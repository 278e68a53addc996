/*
 * Restarts play as a coroutine: closes the curtains, waits 1.25 seconds, resets the score, enters
 * StartGame, then reopens them.
 */
using System.Collections;
using UnityEngine;

public partial class GameControl : MonoBehaviour
{
	public IEnumerator RestartGame()
	{
		CloseCurtains();
		yield return new WaitForSeconds(1.25f);
		frogControl.ResetScore();
		// The state change runs as a separate coroutine, so the curtains open without waiting for
		// it.
		StartCoroutine_Auto(setState(EGameState.StartGame));
		OpenCurtains();
	}
}
