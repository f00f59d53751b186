using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Contains details used to create an object store.
    /// </summary>
    [DomName("IDBObjectStoreParameters")]
    public sealed class IdbObjectStoreParameters
    {
        /// <summary>
        /// Optional parameter specifying the key path.
        /// </summary>
        [DomName("keyPath")]
        public Object? KeyPath { get; set; }

        /// <summary>
        /// Optional parameter specifying if auto increment is wanted.
        /// </summary>
        [DomName("autoIncrement")]
        public Boolean? AutoIncrement { get; set; }
    }
}
