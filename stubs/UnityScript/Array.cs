// Stand-in for UnityScript's dynamic array (UnityScript.Lang.Array): a real growable list of objects.
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

namespace UnityScript.Lang {
	public class Array : IEnumerable {
		private readonly List<object> items = new List<object>();

		public Array() {
		}

		public Array(params object[] items) {
			if (items != null) {
				this.items.AddRange(items);
			}
		}

		/// <summary>Setting a smaller length drops the tail; a larger one pads with null.</summary>
		public int length {
			get { return items.Count; }
			set {
				if (value < 0) {
					throw new ArgumentOutOfRangeException(nameof(value), "length cannot be negative");
				}
				if (value < items.Count) {
					items.RemoveRange(value, items.Count - value);
				}
				while (items.Count < value) {
					items.Add(null);
				}
			}
		}

		/// <summary>Reading outside the array throws; writing past the end pads with null first.</summary>
		public object this[int index] {
			get { return items[index]; }
			set {
				if (index < 0) {
					throw new ArgumentOutOfRangeException(nameof(index));
				}
				while (items.Count <= index) {
					items.Add(null);
				}
				items[index] = value;
			}
		}

		public int push(object value) {
			items.Add(value);
			return items.Count;
		}

		public int Push(object value) {
			return push(value);
		}

		/// <summary>
		/// JavaScript splice: a negative start counts from the end, counts are clamped to the array,
		/// the given items go in at start, and the removed items come back as a new Array.
		/// </summary>
		public Array splice(int start, int deleteCount, params object[] items) {
			int count = this.items.Count;
			if (start < 0) {
				start = Math.Max(count + start, 0);
			} else if (start > count) {
				start = count;
			}
			deleteCount = Math.Max(0, Math.Min(deleteCount, count - start));
			Array removed = new Array();
			removed.items.AddRange(this.items.GetRange(start, deleteCount));
			this.items.RemoveRange(start, deleteCount);
			if (items != null && items.Length > 0) {
				this.items.InsertRange(start, items);
			}
			return removed;
		}

		/// <summary>
		/// Copies the items into a typed System.Array of the given element type, converting each
		/// with the Boo runtime's rules (e.g. ints into a float[]).
		/// </summary>
		public System.Array ToBuiltin(Type type) {
			if (type == null) {
				throw new ArgumentNullException(nameof(type));
			}
			System.Array result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) {
				result.SetValue(RuntimeServices.Coerce(items[i], type), i);
			}
			return result;
		}

		public IEnumerator GetEnumerator() {
			return items.GetEnumerator();
		}

		public override string ToString() {
			string[] parts = new string[items.Count];
			for (int i = 0; i < items.Count; i++) {
				parts[i] = items[i] == null ? string.Empty : Convert.ToString(items[i], System.Globalization.CultureInfo.InvariantCulture);
			}
			return string.Join(",", parts);
		}
	}
}
