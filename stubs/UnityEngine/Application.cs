// Stand-in for the Unity engine's Application and Screen (UnityEngine): platform facts the host may set; URL opening and quitting only noted.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Platform facts are plain settable statics. Unlike a Unity player, Quit only sets
	/// quitRequested and saves PlayerPrefs, and OpenURL only logs.
	/// </summary>
	public sealed class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static int targetFrameRate { get; set; } = -1;
		public static bool quitRequested { get; internal set; }

		public static string persistentDataPath
		{
			get { return Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA") ?? "."); }
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			quitRequested = true;
			PlayerPrefs.Save();
		}
	}

	public sealed class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;

		internal static void Reset()
		{
			width = 640;
			height = 960;
			autorotateToLandscapeLeft = autorotateToLandscapeRight = autorotateToPortrait = autorotateToPortraitUpsideDown = true;
		}
	}
}
