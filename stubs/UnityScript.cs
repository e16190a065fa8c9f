// Stand-in for Unity's UnityScript runtime (UnityScript.Lang),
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
}
