// Stand-in for the Unity engine's Input and Touch (UnityEngine): touches and keys that the host sets before each Engine.Step;
// as on a phone, mouse button 0 and the mouse position follow the first touch.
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
		static bool mouseWasHeld;
		static bool mouseHeld { get { return touches.Length > 0 && touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled; } }

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && GetMouseButtonDown(0); }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && !mouseHeld && mouseWasHeld; }

		// Host side: touches and keys last one frame; the mouse stays where the last touch was.
		public static void SetTouches(params Touch[] t) { touches = t; mousePosition = t.Length > 0 ? t[0].position : mousePosition; }
		public static void SetKeyDown(KeyCode k) { keysDown.Add(k); }

		internal static void EndFrame()
		{
			mouseWasHeld = mouseHeld;
			touches = new Touch[0];
			keysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			mouseWasHeld = false;
			mousePosition = acceleration = Vector3.zero;
		}
	}
}
