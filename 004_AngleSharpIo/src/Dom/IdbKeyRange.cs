namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using AngleSharp.Dom;
    using System;

    /// <summary>
    /// Represents a key range for cursor queries.
    /// </summary>
    [DomName("IDBKeyRange"), DomExposed("Window")]
    public sealed class IdbKeyRange
    {
        #region Ctor

        private IdbKeyRange(Object? lower, Object? upper, Boolean lowerOpen, Boolean upperOpen)
        {
            Lower = lower;
            Upper = upper;
            IsLowerOpen = lowerOpen;
            IsUpperOpen = upperOpen;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the lower key. Null if unbounded.
        /// </summary>
        [DomName("lower")]
        public Object? Lower { get; }

        /// <summary>
        /// Gets the upper key. Null if unbounded.
        /// </summary>
        [DomName("upper")]
        public Object? Upper { get; }

        /// <summary>
        /// Gets a value indicating whether the lower bound is open.
        /// </summary>
        [DomName("lowerOpen")]
        public Boolean IsLowerOpen { get; }

        /// <summary>
        /// Gets a value indicating whether the upper bound is open.
        /// </summary>
        [DomName("upperOpen")]
        public Boolean IsUpperOpen { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a range that only matches this one key.
        /// </summary>
        [DomName("only")]
        public static IdbKeyRange Only(IWindow? window, Object? value)
        {
            var key = ToKey(window, value);
            // An only-range is a closed range whose two bounds are the same key.
            return new IdbKeyRange(key, key, false, false);
        }

        /// <summary>
        /// Creates a range with a lower bound.
        /// </summary>
        [DomName("lowerBound")]
        public static IdbKeyRange LowerBound(IWindow? window, Object? lower, Boolean open = false) =>
            new(ToKey(window, lower), null, open, true);

        /// <summary>
        /// Creates a range with an upper bound.
        /// </summary>
        [DomName("upperBound")]
        public static IdbKeyRange UpperBound(IWindow? window, Object? upper, Boolean open = false) =>
            new(null, ToKey(window, upper), true, open);

        /// <summary>
        /// Creates a range with both bounds.
        /// </summary>
        [DomName("bound")]
        public static IdbKeyRange Bound(IWindow? window, Object? lower, Object? upper, Boolean lowerOpen = false, Boolean upperOpen = false)
        {
            var l = ToKey(window, lower);
            var u = ToKey(window, upper);
            var limit = IdbKeys.Compare(l, u);

            // Lower above upper is an error, and equal bounds are only allowed with both ends
            // closed; bound(1, 1, true) throws.
            if (limit > 0 || limit == 0 && (lowerOpen || upperOpen))
                throw new DomException(IdbKeys.DataError);

            return new IdbKeyRange(l, u, lowerOpen, upperOpen);
        }

        /// <summary>
        /// Checks whether the given value matches the range.
        /// </summary>
        [DomName("includes")]
        public Boolean Includes(IWindow? window, Object? key) =>
            Contains(ToKey(window, key));

        internal Boolean Contains(Object key)
        {
            if (Lower is not null)
            {
                // A positive result means the key lies below the lower bound; equality fails only
                // for an open bound.
                var limit = IdbKeys.Compare(Lower, key);

                if (limit > 0 || limit == 0 && IsLowerOpen)
                    return false;
            }

            if (Upper is not null)
            {
                var limit = IdbKeys.Compare(Upper, key);

                if (limit < 0 || limit == 0 && IsUpperOpen)
                    return false;
            }

            return true;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Null stays null (no range) and a range is used as is; any other value becomes an
        /// only-range on that key.
        /// </summary>
        internal static IdbKeyRange? From(IWindow? window, Object? query) =>
            query is null or IdbKeyRange ? (IdbKeyRange?)query : Only(window, query);

        private static Object ToKey(IWindow? window, Object? value) =>
            IdbKeys.ToKey(IdbFactory.Clone(window, value));

        #endregion
    }
}
