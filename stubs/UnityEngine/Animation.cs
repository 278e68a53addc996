// Stand-in for the Unity engine's Animation (UnityEngine): no clips are played; it keeps the name of the last one asked.
namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		public string playingClip;

		public bool Play(string animation)
		{
			playingClip = animation;
			return true;
		}
	}
}
