using System;
using System.IO;
using UnityEngine;

// Shared by the job tests: the host's scene at the main menu, frames, taps and a finger drag in world units.
static class Play
{
	public static GameControl Boot(bool clean = true, Action beforeStart = null)
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("GAME_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "t_playerprefs.json"));
		if (clean)
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("Tutorial_Mode", 0);
		}
		GameControl gc = Scene.Build();
		beforeStart?.Invoke();
		Until(() => gc.gameState == EGameState.MainMenu, 30);
		Run(1.5f);
		return gc;
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static void Run(float seconds, float dt = 0.05f)
	{
		for (float t = 0; t < seconds; t += dt)
			Engine.Step(dt);
	}

	public static void Until(Func<bool> done, float maxSeconds, float dt = 0.05f)
	{
		for (float t = 0; t < maxSeconds && !done(); t += dt)
			Engine.Step(dt);
		if (!done())
			throw new TimeoutException();
	}

	public static void Tap(string button)
	{
		GameObject.Find(button).GetComponent<UIButton>().Tap();
		Engine.Step();
	}

	// Touch down on the frog, then through the given world points, one a frame, and lift.
	public static void Drag(params Vector3[] world)
	{
		Vector3 frog = GameObject.Find("FrogOne").transform.position;
		Touch(frog, TouchPhase.Began);
		Touch(frog, TouchPhase.Stationary);
		foreach (Vector3 p in world)
			Touch(p, TouchPhase.Moved);
		Engine.Step();
	}

	static void Touch(Vector3 world, TouchPhase phase)
	{
		Input.SetTouches(new UnityEngine.Touch(Camera.main.WorldToScreenPoint(world), phase, Vector2.zero, 1f / 60f));
		Engine.Step(1f / 60f);
	}
}
