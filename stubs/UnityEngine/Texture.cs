// Stand-in for the Unity engine's Texture and Texture2D (UnityEngine): blank images of a given size.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
}
