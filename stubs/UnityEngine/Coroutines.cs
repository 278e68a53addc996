// Stand-in for the Unity engine's YieldInstruction, WaitForSeconds, Coroutine, AsyncOperation and SendMessageOptions (UnityEngine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// These are data classes read by Engine. AsyncOperation.isDone is always true here, unlike
	/// Unity's.
	/// </summary>
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal float resumeTime;
		internal Coroutine waitFor;
		internal int lastFrame = -1;
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
