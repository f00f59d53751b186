using System;
using System.Collections.Generic;
using AngleSharp.Attributes;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Handles the operations on a collection of entries with objects as values
    /// and keys associated to these. Object stores might be used in conjunction
    /// with indexes. Valid key range syntax is given in the corresponding
    /// specification.
    /// </summary>
    /// <seealso cref="http://www.w3.org/TR/IndexedDB/#widl-IDBObjectStore"/>.
    public interface IIndexedDbObjectStore : IStorage
    {
        /// <summary>
        /// Adds a value into the store. The key path may not be used here in
        /// this specific implementation so the key has to be specified. An
        /// already existing key makes the operation fail.
        /// </summary>
        /// <param name="key">The key in the store.</param>
        /// <param name="value">The value to store.</param>
        void Add(String key, String value);

        /// <summary>
        /// Puts the value into the store regardless of an existing key.
        /// </summary>
        /// <param name="key">The key in the store.</param>
        /// <param name="value">The value to store.</param>
        void Put(String key, String value);

        /// <summary>
        /// Gets the value for the given key from the store.
        /// </summary>
        /// <param name="key">The key in the store.</param>
        /// <returns>The stored value or null if no entry matches.</returns>
        String Get(String key);

        /// <summary>
        /// Removes the entry given by the key.
        /// </summary>
        /// <param name="key">The key in the store.</param>
        /// <returns>True if an entry was deleted, otherwise false.</returns>
        Boolean Delete(String key);

        /// <summary>
        /// Gets the number of entries in the store.
        /// </summary>
        /// <returns>The count of entries.</returns>
        Int32 Count();

        /// <summary>
        /// Gets all stored values of the keys in a given range.
        /// </summary>
        /// <param name="range">The key range in the store.</param>
        /// <returns>The stored values in key order.</returns>
        IReadOnlyList<String> GetAll(IdbKeyRange range);

        /// <summary>
        /// Gets the number of entries with a key in a given range.
        /// </summary>
        /// <param name="range">The key range in the store.</param>
        /// <returns>The count of matching entries.</returns>
        Int32 Count(IdbKeyRange range);

        /// <summary>
        /// Creates an index over a specified property of the stored objects.
        /// Versioned names may not conflict with any existing names. Would be
        /// used to speed up queries over the values.
        /// </summary>
        /// <param name="name">The index name.</param>
        /// <param name="keyPath">The dot separated path of the indexed field.</param>
        /// <param name="unique">The flag if entries share unique values.</param>
        /// <returns>The created index.</returns>
        IIndexedDbIndex CreateIndex(String name, String keyPath, Boolean unique = false);

        /// <summary>
        /// Gets the index with a given name or null if it does not exist.
        /// </summary>
        /// <param name="name">The index name.</param>
        /// <returns>The index or null.</returns>
        IIndexedDbIndex GetIndex(String name);

        /// <summary>
        /// Removes the index with the given name.
        /// </summary>
        /// <param name="name">The index name.</param>
        /// <returns>True if an index was deleted, otherwise false.</returns>
        Boolean DeleteIndex(String name);

        /// <summary>
        /// Opens a cursor over all entries ordered by key.
        /// </summary>
        /// <returns>The cursor or null if no entry matches.</returns>
        IIndexedDbCursor OpenCursor();

        /// <summary>
        /// Opens a cursor over the entries with a key in a given range.
        /// </summary>
        /// <param name="range">The key range in the store.</param>
        /// <param name="direction">The direction of the iteration.</param>
        /// <returns>The cursor or null if no entry matches.</returns>
        IIndexedDbCursor OpenCursor(IdbKeyRange range, IndexedDbCursorDirection direction = IndexedDbCursorDirection.Next);
    }
}
