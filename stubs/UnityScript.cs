// Stand-in for Unity's UnityScript/Boo script runtime (UnityScript.Lang and Boo.Lang.Runtime),
// which no package registry serves: only the members the scripts call.
using System;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : System.Collections.ArrayList
	{
		public int length { get { return Count; } }
	}

	public static class UnityBuiltins
	{
		public static float parseFloat(string value) { return float.Parse(value.Trim(), CultureInfo.InvariantCulture); }
		public static int parseInt(string value) { return int.Parse(value.Trim(), CultureInfo.InvariantCulture); }
		public static int parseInt(int value) { return value; }
	}

	public static class Extensions
	{
		public static int get_length(System.Array array) { return array.Length; }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}
	}
}
