// Stand-in for the Unity engine's TextMesh, GUIText, GUIStyle, Font and TextAsset (UnityEngine): text holders; nothing is drawn.
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text = "";
		public Font font;
	}

	public sealed class GUIText : Behaviour
	{
		public string text = "";
	}

	public sealed class GUIStyle
	{
	}

	public sealed class Font : Object
	{
		public Material material;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}
}
