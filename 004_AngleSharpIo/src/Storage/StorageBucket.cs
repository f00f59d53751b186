namespace AngleSharp.Io.Storage
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the ordered collection of key/value entries of a storage area.
    /// </summary>
    public sealed class StorageBucket
    {
        #region Fields

        /// <summary>
        /// _entries holds the values and _keys the insertion order for Key and ToEntries; every
        /// change must touch both so they keep the same key set.
        /// </summary>
        private readonly Dictionary<String, String> _entries;
        private readonly List<String> _keys;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a new, empty storage bucket.
        /// </summary>
        public StorageBucket()
        {
            _entries = new Dictionary<String, String>(StringComparer.Ordinal);
            _keys = new List<String>();
        }

        /// <summary>
        /// Creates a new storage bucket with the given entries.
        /// </summary>
        /// <param name="entries">The entries to initialize the bucket with.</param>
        public StorageBucket(IEnumerable<KeyValuePair<String, String>> entries)
            : this()
        {
            if (entries != null)
            {
                foreach (var entry in entries)
                {
                    // Goes through Set, so a duplicate key keeps its first position and its last
                    // value: a=1, b=2, a=3 gives a=3 at index 0 and b=2 at index 1.
                    Set(entry.Key, entry.Value);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of matching entries.
        /// </summary>
        public Int32 Length => _keys.Count;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the entry with the given key. Unknown keys camouflage to null.
        /// </summary>
        /// <param name="key">The key of the entry to return.</param>
        /// <returns>The corresponding value or null.</returns>
        public String Get(String key)
        {
            if (key is null)
            {
                return null;
            }

            return _entries.TryGetValue(key, out var value) ? value : null;
        }

        /// <summary>
        /// Gets the name of the entry at the given index, or null if there
        /// is no such entry.
        /// </summary>
        /// <param name="index">The index of the entry.</param>
        /// <returns>The corresponding key or null.</returns>
        public String Key(Int32 index)
        {
            // Negative and too-large indexes return null instead of throwing.
            if (index < 0 || index >= _keys.Count)
            {
                return null;
            }

            return _keys[index];
        }

        /// <summary>
        /// Sets the value of the entry with the given key, or adds a new
        /// entry at the end if the key is unknown.
        /// </summary>
        /// <param name="key">The key of the entry.</param>
        /// <param name="value">The new value of the entry.</param>
        public void Set(String key, String value)
        {
            // Only a new key is appended, so overwriting a value keeps the key's original
            // position.
            if (!_entries.ContainsKey(key))
            {
                _keys.Add(key);
            }

            _entries[key] = value;
        }

        /// <summary>
        /// Removes the entry with the given key.
        /// </summary>
        /// <param name="key">The key of the entry to remove.</param>
        /// <returns><c>true</c> if the entry existed, otherwise <c>false</c>.</returns>
        public Boolean Remove(String key)
        {
            if (_entries.Remove(key))
            {
                // Later keys shift down by one: with a, b, c, removing b makes Key(1) return c.
                _keys.Remove(key);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes all entries from the bucket.
        /// </summary>
        public void Clear()
        {
            _entries.Clear();
            _keys.Clear();
        }

        /// <summary>
        /// Returns the entries of the bucket in insertion order.
        /// </summary>
        /// <returns>An enumerable of the key/value pairs.</returns>
        public IEnumerable<KeyValuePair<String, String>> ToEntries()
        {
            for (var i = 0; i < _keys.Count; i++)
            {
                var key = _keys[i];
                // Runs lazily, so each value is read when the enumeration reaches it, not when
                // ToEntries is called.
                yield return new KeyValuePair<String, String>(key, _entries[key]);
            }
        }

        #endregion
    }
}
