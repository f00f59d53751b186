using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace AngleSharp.Css.TypedOm
{
    /// <summary>
    /// Represents an array of CSS numeric values.
    /// </summary>
    [DomName("CSSNumericArray")]
    public sealed class CssNumericArray : IReadOnlyList<CssNumericValue>
    {
        #region Fields

        private readonly CssNumericValue[] _values;

        #endregion

        #region ctor

        /// <summary>
        /// The array is stored without a copy; callers pass the defensive copy made by
        /// CheckArguments.
        /// </summary>
        internal CssNumericArray(CssNumericValue[] values)
        {
            _values = values;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of items in the array.
        /// </summary>
        [DomName("length")]
        public Int32 Length => _values.Length;

        #endregion

        #region Indexer

        /// <summary>
        /// Returns the item at the specified index.
        /// </summary>
        /// <param name="index">The index of the item to return.</param>
        [DomName("item")]
        [DomAccessor(Accessors.Getter)]
        public CssNumericValue this[Int32 index] => _values[index];

        #endregion

        #region IEnumerable implementation

        /// <summary>
        /// Count is implemented explicitly so the public API exposes only the DOM-facing Length.
        /// </summary>
        Int32 IReadOnlyCollection<CssNumericValue>.Count => _values.Length;

        /// <summary>
        /// Returns the items as an enumerator.
        /// </summary>
        /// <returns>An enumerator.</returns>
        public IEnumerator<CssNumericValue> GetEnumerator()
        {
            // The array is cast to the interface because the generic enumerator comes from
            // IEnumerable, not from the array type.
            return ((IEnumerable<CssNumericValue>)_values).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
