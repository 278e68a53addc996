// Stand-in for the Unity engine's AddComponentMenu attribute (UnityEngine): an editor menu entry; no effect at run time.
namespace UnityEngine
{
	public sealed class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
