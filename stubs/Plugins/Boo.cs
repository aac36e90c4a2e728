// Stand-in for the Boo and UnityScript runtime libraries (Boo.Lang, Boo.Lang.Runtime, UnityScript.Lang) that
// UnityScript-ported C# calls: string concatenation, unboxing, coercion, the JS-like Array and its helpers.
using System;
using System.Collections;

namespace Boo.Lang
{
	public interface ICallable { object Call(object[] args); }
}

namespace Boo.Lang.Runtime
{
	public class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
		public static string op_Addition(object lhs, string rhs) => lhs + rhs;
		public static int UnboxInt32(object value) => Convert.ToInt32(value);
		public static bool EqualityOperator(object lhs, object rhs) => lhs == null ? rhs == null : lhs.Equals(rhs);

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}
	}
}

namespace UnityScript.Lang
{
	/// <summary>JS-like list of objects: writing past the end extends it.</summary>
	public class Array : CollectionBase
	{
		public Array() { }
		public Array(params object[] items) { InnerList.AddRange(items); }

		public int length => Count;

		public object this[int index]
		{
			get => InnerList[index];
			set { while (InnerList.Count <= index) InnerList.Add(null); InnerList[index] = value; }
		}

		public Array Concat(ICollection value, params object[] items)
		{
			var r = new Array();
			r.InnerList.AddRange(InnerList);
			r.InnerList.AddRange(value);
			r.InnerList.AddRange(items);
			return r;
		}

		public System.Array ToBuiltin(Type type)
		{
			var a = System.Array.CreateInstance(type, Count);
			for (int i = 0; i < Count; i++) a.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(InnerList[i], type), i);
			return a;
		}
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) => a.Length;
	}

	public class UnityRuntimeServices
	{
		/// <summary>Walks a list by index, so Update can write the loop variable back into it.</summary>
		class ListWalker : IEnumerator
		{
			internal IList list; internal int i = -1;
			public bool MoveNext() => ++i < list.Count;
			public object Current => list[i];
			public void Reset() => i = -1;
		}

		public static IEnumerator GetEnumerator(object obj) =>
			obj is IList l ? new ListWalker { list = l } : ((IEnumerable)obj).GetEnumerator();

		public static void Update(IEnumerator e, object newValue)
		{
			if (e is ListWalker w && w.i >= 0 && w.i < w.list.Count) w.list[w.i] = newValue;
		}
	}
}
