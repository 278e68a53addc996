// Stand-in for the Unity engine's Input and Touch (UnityEngine): touches, mouse and keys that the host sets before each Engine.Step.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public Touch(Vector2 position, TouchPhase phase, Vector2 deltaPosition = default, float deltaTime = 0f, int fingerId = 0)
		{
			this.position = position;
			this.phase = phase;
			this.deltaPosition = deltaPosition;
			this.deltaTime = deltaTime;
			this.fingerId = fingerId;
		}

		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public float deltaTime { get; }
		public TouchPhase phase { get; }
		public int fingerId { get; }
	}

	public sealed class Input
	{
		static Touch[] touches = new Touch[0];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool mouseHeld, mouseWasHeld;

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && GetMouseButtonDown(0); }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && !mouseHeld && mouseWasHeld; }

		// Host side: touches and keys last one frame; the mouse keeps its state until set again.
		public static void SetTouches(params Touch[] t) { touches = t; }
		public static void SetKeyDown(KeyCode k) { keysDown.Add(k); }

		public static void SetMouse(Vector3 pos, bool button0Down)
		{
			mousePosition = pos;
			mouseHeld = button0Down;
		}

		internal static void EndFrame()
		{
			touches = new Touch[0];
			keysDown.Clear();
			mouseWasHeld = mouseHeld;
		}

		internal static void Reset()
		{
			EndFrame();
			mouseHeld = mouseWasHeld = false;
			mousePosition = acceleration = Vector3.zero;
		}
	}
}
