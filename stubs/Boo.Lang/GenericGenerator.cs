// Stand-in for Boo.Lang's GenericGenerator<T> (Boo.Lang.dll): base of the decompiled generator classes; each enumeration gets a fresh enumerator.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
