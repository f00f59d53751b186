using AngleSharp.Dom;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents a list of strings.
    /// </summary>
    sealed partial class IdbStringList : IStringList
    {
        private readonly String[] _items;

        /// <summary>
        /// A null sequence throws here; null entries are kept and sort first.
        /// </summary>
        public IdbStringList(IEnumerable<String> items)
        {
            // Duplicates are removed first (default string equality, case-sensitive), then sorted
            // by ordinal char codes so order is culture-independent; e.g. {"b","a","b","B"}
            // becomes ["B","a","b"]. The array is built once, so later changes to the source
            // sequence are not seen.
            _items = items.Distinct().OrderBy(m => m, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Gets the String in the given position. If no element could be found then null is returned.
        /// </summary>
        /// <param name="index">The index of the String to retrieve.</param>
        /// <returns>The String or null.</returns>
        public String? this[Int32 index]
        {
            get
            {
                // Out-of-range positions, including negatives, yield null instead of throwing.
                if (index < 0 || index >= _items.Length)
                {
                    return null;
                }

                return _items[index];
            }
        }

        /// <summary>
        /// Gets the number of elements in the list.
        /// </summary>
        public Int32 Length => _items.Length;

        /// <summary>
        /// Tests if the element is contained in the list.
        /// </summary>
        /// <param name="entry">The content that needs to be verified.</param>
        /// <returns>True if the spefified entry is in the list, otherwise false.</returns>
        public Boolean Contains(String entry) => Array.IndexOf(_items, entry) != -1;

        /// <summary>
        /// Returns an enumerator that iterates through the list.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<String> GetEnumerator() => ((IEnumerable<String>)_items).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }
}
