using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// An IDBCursorWithValue contains the record value in addition to the
    /// key and primary key.
    /// </summary>
    [DomName("IDBCursorWithValue")]
    [DomExposed("Window")]
    public sealed class IdbCursorWithValue : IdbCursor
    {
        /// <summary>
        /// Always passes true, so Value is filled in and update and delete are allowed.
        /// </summary>
        internal IdbCursorWithValue(
            IdbObjectStore store,
            IdbIndex? index,
            IdbKeyRange range,
            string direction)
            : base(store, index, range, direction, true)
        {
        }

        /// <summary>
        /// The record value for the current entry.
        /// </summary>
        [DomName("value")]
        public Object? Value => CurrentValue;
    }
}
