// Stand-in for UnityScript's Array (UnityScript.Lang.Array), so that the game's scripts run here:
// only the members that BM_menu and data.cs call.
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array {
		private List<object> items = new List<object> ();

		public int length { get { return items.Count; } }
		public object this [int index] { get { return items[index]; } set { items[index] = value; } }

		public void Push (object value) { items.Add (value); }
		public object Pop () { return Shift (items.Count - 1); }
		public object Shift () { return Shift (0); }
		public void RemoveAt (int index) { items.RemoveAt (index); }

		private object Shift (int index) {
			var value = items[index];
			items.RemoveAt (index);
			return value;
		}

		public System.Array ToBuiltin (System.Type type) {
			var array = System.Array.CreateInstance (type, items.Count);
			for (var i = 0; i < items.Count; i++) array.SetValue (items[i], i);
			return array;
		}
	}
}
