// Stand-in for the Unity engine's Collider (UnityEngine): marks an object that ray casts can hit.
namespace UnityEngine
{
	public class Collider : Component
	{
	}
}
