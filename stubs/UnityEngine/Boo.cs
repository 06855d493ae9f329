// Stand-in for the two runtime libraries Unity ships for UnityScript code: Boo.Lang (RuntimeServices, the
// generator base classes the compiler's coroutine classes derive from) and UnityScript.Lang (Array, Extensions,
// UnityRuntimeServices). Only the members the game's decompiled scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static string Str(object o) => o is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : o?.ToString() ?? "";
		public static string op_Addition(string a, object b) => a + Str(b);

		static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is uint || o is short || o is byte;

		public static bool EqualityOperator(object a, object b)
		{
			if (a is UnityEngine.Object || b is UnityEngine.Object) return (a as UnityEngine.Object) == (b as UnityEngine.Object);
			if (a == null || b == null) return a == null && b == null;
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			if (a is Enum && IsNumber(b) || b is Enum && IsNumber(a)) return Convert.ToInt64(a) == Convert.ToInt64(b);
			return a.Equals(b);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType.IsEnum) return Enum.ToObject(toType, value);
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}

		public static bool ToBool(object value) => value switch
		{
			null => false,
			bool b => b,
			string s => s.Length > 0,
			UnityEngine.Object o => o,
			_ => !IsNumber(value) || Convert.ToDouble(value) != 0
		};
	}
}

namespace Boo.Lang
{
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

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
		protected bool YieldDefault(int state)
		{
			_state = state;
			_current = default;
			return true;
		}
	}
}

namespace UnityScript.Lang
{
	/// <summary>UnityScript's dynamic Array.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();
		public Array() { }
		public Array(IEnumerable source) { foreach (object o in source) items.Add(o); }
		public static explicit operator Array(System.Array a) => new Array(a);
		/// <summary>
		/// length can only be read here, unlike UnityScript's Array, whose length can also be set
		/// to resize the array.
		/// </summary>
		public int length => items.Count;
		public object this[int i] { get => items[i]; set => items[i] = value; }
		public void Add(object value) => items.Add(value);
		public int Push(object value) { items.Add(value); return items.Count; }
		public void RemoveAt(int i) => items.RemoveAt(i);
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) => a.Length;
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator EmptyEnumerator => new object[0].GetEnumerator();
		public static IEnumerator GetEnumerator(object o) => o is IEnumerable e ? e.GetEnumerator() : EmptyEnumerator;
		// Writes a changed loop variable back into its collection: nothing to write for the reference types the game loops over.
		public static void Update(IEnumerator e, object newValue) { }
	}
}
