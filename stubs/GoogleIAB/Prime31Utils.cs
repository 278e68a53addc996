// Stand-in for Prime31.Utils (Prime31 plug-ins): logObject writes an object, or each item of a list, to the console.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			if (obj is IEnumerable items && !(obj is string))
			{
				List<string> parts = new List<string>();
				foreach (object item in items)
					parts.Add("" + item);
				obj = "[" + string.Join(", ", parts) + "]";
			}
			Debug.Log(obj);
		}
	}
}
