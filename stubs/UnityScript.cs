// Stand-in for UnityScript's runtime (UnityScript.Lang.Array: an object array whose indexer grows on set)
// and for the Boo.Lang namespace, which zombie.cs only names in a using.
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array {
		readonly List<object> items = new List<object>();
		public object this[int index] {
			get { return items[index]; }
			set {
				while (items.Count <= index)
					items.Add(null);
				items[index] = value;
			}
		}
	}
}

namespace Boo.Lang { }
