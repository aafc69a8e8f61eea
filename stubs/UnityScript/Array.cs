// Stand-in for UnityScript's dynamic array (UnityScript.Lang.Array): a growable list of objects.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>
	/// Unlike UnityScript's Array, length here is read-only, and Pop, Shift, Join and Sort are
	/// absent.
	/// </summary>
	public class Array : IEnumerable
	{
		private readonly List<object> items = new List<object>();

		public Array() { }

		public Array(IEnumerable values)
		{
			foreach (object value in values) items.Add(value);
		}

		public int length { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public void Add(object value) { items.Add(value); }

		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		public void RemoveAt(int index) { items.RemoveAt(index); }

		public System.Array ToBuiltin(System.Type type)
		{
			System.Array builtin = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) builtin.SetValue(items[i], i);
			return builtin;
		}

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

		public static implicit operator Array(System.Array values) { return new Array(values); }
	}
}
