// Stand-in for Boo.Lang's GenericGeneratorEnumerator<T> (Boo.Lang.dll): state machine base; subclasses switch on _state in MoveNext and Yield the next value.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>, IEnumerator, IDisposable
	{
		protected T _current;
		protected int _state;

		public T Current
		{
			get { return _current; }
		}

		object IEnumerator.Current
		{
			get { return _current; }
		}

		public abstract bool MoveNext();

		public void Reset()
		{
			_state = 0;
			_current = default(T);
		}

		public virtual void Dispose()
		{
		}

		protected bool Yield(int state, T value)
		{
			_state = state;
			_current = value;
			return true;
		}

		protected bool YieldDefault(int state)
		{
			_state = state;
			_current = default(T);
			return true;
		}
	}
}
