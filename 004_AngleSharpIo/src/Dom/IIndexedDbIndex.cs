using System;
using System.Collections.Generic;
using AngleSharp.Attributes;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Contains the lookups over the values of an object store by one field of
    /// the stored structured values.
    /// </summary>
    public interface IIndexedDbIndex
    {
        /// <summary>
        /// Gets the index name.
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Gets the dot separated path of the indexed field.
        /// </summary>
        String KeyPath { get; }

        /// <summary>
        /// Gets if entries in the store have a unique index value.
        /// </summary>
        Boolean IsUnique { get; }

        /// <summary>
        /// Gets the stored value of the first entry with the given index key.
        /// </summary>
        /// <param name="indexKey">The key in the index.</param>
        /// <returns>The stored value or null if no entry matches.</returns>
        String Get(String indexKey);

        /// <summary>
        /// Gets the stored values of all entries with the given index key.
        /// </summary>
        /// <param name="indexKey">The key in the index.</param>
        /// <returns>The stored values in index key order.</returns>
        IReadOnlyList<String> GetAll(String indexKey);

        /// <summary>
        /// Gets the stored values of all entries with index key in a range.
        /// </summary>
        /// <param name="range">The key range in the index.</param>
        /// <returns>The stored values in index key order.</returns>
        IReadOnlyList<String> GetAll(IdbKeyRange range);

        /// <summary>
        /// Gets the number of matching entries.
        /// </summary>
        /// <param name="indexKey">The key in the index.</param>
        /// <returns>The count of matching entries.</returns>
        Int32 Count(String indexKey);

        /// <summary>
        /// Opens a cursor over all entries ordered by index key.
        /// </summary>
        /// <returns>The cursor or null if no entry matches.</returns>
        IIndexedDbCursor OpenCursor();

        /// <summary>
        /// Opens a cursor over the entries with index key in a range.
        /// </summary>
        /// <param name="range">The key range in the index.</param>
        /// <param name="direction">The direction of the iteration.</param>
        /// <returns>The cursor or null if no entry matches.</returns>
        IIndexedDbCursor OpenCursor(IdbKeyRange range, IndexedDbCursorDirection direction = IndexedDbCursorDirection.Next);
    }
}
