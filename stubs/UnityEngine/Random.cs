// Stand-in for the Unity engine's Random (UnityEngine): float ranges inclusive, int ranges exclusive of max.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static float value { get { return (float)rng.Next(0, 1000001) / 1000000f; } }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min; }
	}
}
