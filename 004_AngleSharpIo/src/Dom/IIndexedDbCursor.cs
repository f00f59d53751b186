using System;
using AngleSharp.Attributes;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Contains the directional iteration over matching entries created from
    /// a store or an index.
    /// </summary>
    public interface IIndexedDbCursor
    {
        /// <summary>
        /// Gets the current key.
        /// </summary>
        String Key { get; }

        /// <summary>
        /// Gets the current value.
        /// </summary>
        String Value { get; }

        /// <summary>
        /// Advances to the next matching entry.
        /// </summary>
        /// <returns>The cursor positioned at the next matching entry.</returns>
        IIndexedDbCursor Continue();
    }
}
