// Replacement for the Boo and UnityScript runtime libraries that the engine's compiled
// UnityScript files call (Boo.Lang, Boo.Lang.Runtime, UnityScript.Lang): written from those calls.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	/// <summary>A generator: something that hands out its enumerator.</summary>
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>A generator's enumerator: MoveNext runs the body, which yields through Yield.</summary>
	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		protected T _current;
		protected int _state;
		public T Current => _current;
		object IEnumerator.Current => _current;
		public abstract bool MoveNext();
		public void Reset() => _state = 0;
		public void Dispose() { }

		protected bool Yield(int state, T value)
		{
			_state = state;
			_current = value;
			return true;
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs) =>
			lhs is UnityEngine.Object || rhs is UnityEngine.Object ? (lhs as UnityEngine.Object) == (rhs as UnityEngine.Object) : Equals(lhs, rhs);
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		/// <summary>The leading integer of the text (after a sign); 0 when there is none.</summary>
		public static int parseInt(string value)
		{
			value = (value ?? "").Trim();
			int i = value.StartsWith("-") || value.StartsWith("+") ? 1 : 0;
			while (i < value.Length && char.IsDigit(value[i])) i++;
			return int.TryParse(value.Substring(0, i), out int n) ? n : 0;
		}
	}
}
