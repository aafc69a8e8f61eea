// Stand-in for UnityScript's runtime helpers (UnityScript.Lang.UnityRuntimeServices) that compiled scripts call.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			return obj is IEnumerable enumerable ? enumerable.GetEnumerator() : new object[] { obj }.GetEnumerator();
		}

		// UnityScript writes a loop variable back to the collection it walks; a list of objects keeps its entries as they are.
		public static void Update(IEnumerator e, object newValue) { }
	}
}
