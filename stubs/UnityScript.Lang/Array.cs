// Stand-in for UnityScript.Lang's Array (UnityScript.Lang.dll): the JavaScript-style growable list of objects.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		public int length
		{
			get { return Count; }
		}

		public object this[int index]
		{
			get { return InnerList[index]; }
		}

		public int Add(object value)
		{
			return InnerList.Add(value);
		}

		public object Shift()
		{
			if (Count == 0)
			{
				return null;
			}
			object first = InnerList[0];
			InnerList.RemoveAt(0);
			return first;
		}
	}
}
