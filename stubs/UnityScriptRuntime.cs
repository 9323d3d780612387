// Stand-in for the UnityScript runtime (Boo.Lang, Boo.Lang.Runtime, UnityScript.Lang): the members that the
// decompiled UnityScript files call: string addition, equality and coercion as the Boo runtime does them,
// parseInt/parseFloat, enumeration of any collection, and UnityScript's Array.
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang
{
	// The files import this namespace and use nothing from it.
	public interface IQuackFu { }
}

namespace Boo.Lang.Runtime
{
	public interface ICoercible { object Coerce(Type to); }

	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }

		// Value equality: numbers by value whatever their type, a destroyed Unity object as null.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			lhs = Live(lhs); rhs = Live(rhs);
			if (lhs == null || rhs == null) return lhs == rhs;
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			ICoercible c = value as ICoercible;
			if (c != null) return c.Coerce(toType);
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType, CultureInfo.CurrentCulture);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}

		static object Live(object o)
		{
			UnityEngine.Object u = o as UnityEngine.Object;
			return !ReferenceEquals(u, null) && !u ? null : o;
		}

		static bool IsNumber(object o)
		{
			return o is int || o is long || o is float || o is double || o is short || o is byte || o is decimal || o is uint || o is ulong;
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.CurrentCulture); }
		public static int parseInt(float value) { return (int)value; }
		public static int parseInt(double value) { return (int)value; }
		public static float parseFloat(string value) { return float.Parse(value, CultureInfo.CurrentCulture); }
		public static float parseFloat(int value) { return value; }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }
		// Writes a changed value-type element back into the collection being enumerated; the files
		// enumerate no value-type arrays, so there is nothing to write.
		public static void Update(IEnumerator e, object newValue) { }
	}

	// UnityScript's growable Array.
	public class Array : CollectionBase, Boo.Lang.Runtime.ICoercible
	{
		public Array() { }
		public int length { get { return Count; } }
		public object this[int index] { get { return List[index]; } set { List[index] = value; } }
		public int push(object value) { List.Add(value); return Count; }
		public object Coerce(Type to)
		{
			if (to.IsArray)
			{
				System.Array a = System.Array.CreateInstance(to.GetElementType(), Count);
				for (int i = 0; i < Count; i++) a.SetValue(List[i], i);
				return a;
			}
			return this;
		}
	}
}
