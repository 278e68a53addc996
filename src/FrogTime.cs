/*
 * Keeps a static per-frame interval taken from Time.realtimeSinceStartup, so it ignores
 * Time.timeScale. Update refreshes it each frame, and GetDeltaTime returns the latest value.
 */
using System;
using UnityEngine;

[Serializable]
public class FrogTime : MonoBehaviour
{
	[NonSerialized]
	public static float deltaTime;

	[NonSerialized]
	public static float previousTime;

	[NonSerialized]
	public static float thisTime;

	public virtual void Start()
	{
		previousTime = Time.realtimeSinceStartup;
	}

	public virtual void Update()
	{
		thisTime = Time.realtimeSinceStartup;
		deltaTime = thisTime - previousTime;
		previousTime = thisTime;
	}

	public static float GetDeltaTime()
	{
		return deltaTime;
	}

	public virtual void Main()
	{
	}

	static FrogTime()
	{
	}
}
