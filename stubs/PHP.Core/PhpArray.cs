// Stands in for PHP.Core.PhpArray of the PHP runtime: the array a script receives, here with the integer
// keys 0..n-1 that an array made from a .NET array has.
using System;
using System.Collections.Generic;

namespace PHP.Core {
    public sealed class PhpArray {
        readonly List<object> items = new List<object>();

        /// <summary>
        /// An array holding the items of <paramref name="array"/> under the keys 0, 1, 2...
        /// </summary>
        public PhpArray(Array array) {
            foreach (object item in array)
                items.Add(item);
        }

        public int Count {
            get { return items.Count; }
        }

        /// <summary>
        /// The item under <paramref name="key"/>; a missing key reads as null, as in PHP.
        /// </summary>
        public object this[int key] {
            get { return key >= 0 && key < items.Count ? items[key] : null; }
        }
    }
}
