namespace AngleSharp.Io.Dom
{
    using AngleSharp;
    using AngleSharp.Dom;
    using System;
    using System.Buffers.Binary;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Security.Cryptography;

    /// <summary>
    /// Represents a list of strings.
    /// </summary>
    sealed partial class IdbStringList : IStringList
    {
        /// <summary>
        /// Duplicates are dropped before sorting, and ordinal comparison keeps the order
        /// culture-independent, so ["b","a","b"] becomes ["a","b"].
        /// </summary>
        public IdbStringList(IEnumerable<String> items) =>
            _items = items.Distinct().OrderBy(m => m, StringComparer.Ordinal).ToArray();

        /// <summary>
        /// Gets an entry from the list.
        /// </summary>
        public string? this[int index]
        {
            // Out-of-range positions, including negative ones, return null instead of throwing.
            get => index < 0 || index >= _items.Length ? null : _items[index];
        }

        /// <summary>
        /// Gets the number of entries in the list.
        /// </summary>
        public int Length => _items.Length;

        /// <summary>
        /// Checks if an entry is in the list.
        /// </summary>
        public Boolean Contains(String entry) => Array.IndexOf(_items, entry) != -1;

        #region IEnumerable

        /// <summary>
        /// The array is cast so the generic enumerator is used, yielding entries in their sorted
        /// order.
        /// </summary>
        public IEnumerator<string> GetEnumerator() => ((IEnumerable<string>)_items).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();

        #endregion
    }
}
