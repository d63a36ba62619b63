// A stand-in for the Unity engine: the UnityScript and Boo runtime types that the scripts import.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		List<object> items = new List<object>();
		public void push(params object[] values) { items.AddRange(values); }
		// Ascending.
		public void sort() { items.Sort(Comparer<object>.Default); }
		public object this[int index] { get { return items[index]; } }
	}
}

namespace Boo.Lang
{
	// Only so that the scripts' using compiles.
	public class Builtins
	{
	}
}
