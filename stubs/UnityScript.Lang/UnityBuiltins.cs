// Stand-in for UnityScript.Lang's UnityBuiltins (UnityScript.Lang.dll): the parseInt / parseFloat globals of UnityScript.
using System.Globalization;

namespace UnityScript.Lang
{
	public class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static int parseInt(int value)
		{
			return value;
		}

		public static float parseFloat(string value)
		{
			return float.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
