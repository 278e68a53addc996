// Stand-in for the Unity engine's enums RuntimePlatform, SystemLanguage, TouchPhase and KeyCode (UnityEngine).
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		Chinese = 6, English = 10, Unknown = 42
	}

	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}

	public enum KeyCode
	{
		None = 0, Escape = 27,
		B = 98, D = 100, F = 102, I = 105, M = 109, N = 110, O = 111, P = 112, T = 116, U = 117, Y = 121
	}
}
