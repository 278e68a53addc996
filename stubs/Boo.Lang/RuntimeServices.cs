// Stand-in for Boo.Lang.Runtime's RuntimeServices (Boo.Lang.dll): the operator and unboxing helpers that decompiled UnityScript calls.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null)
			{
				return lhs == rhs;
			}
			return lhs.Equals(rhs);
		}

		public static bool UnboxBoolean(object value)
		{
			return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
		}

		public static float UnboxSingle(object value)
		{
			return Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}
