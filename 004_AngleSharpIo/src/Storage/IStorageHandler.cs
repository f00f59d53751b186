using System;
using System.Collections.Generic;

namespace AngleSharp.Io.Storage
{
    /// <summary>
    /// Represents the interface to an underling storage mechanism.
    /// </summary>
    public interface IStorageHandler
    {
        /// <summary>
        /// Reads all the items of the given origin, i.e.
        /// the keys thereof. This method is called when a new StorageArea
        /// is initialized.
        /// </summary>
        /// <param name="origin">The origin of the storage.</param>
        /// <returns>The keys of the storage in given order.</returns>
        IEnumerable<KeyValuePair<String, String>> Read(String origin);

        /// <summary>
        /// Updates the storage of the given origin, e.g.
        /// when the set method has been called and the storage
        /// in the area should notify the underlying provider.
        /// </summary>
        /// <param name="origin">The origin of the storage.</param>
        /// <param name="entries">The keys and values of the new entries.</param>
        void Write(String origin, IEnumerable<KeyValuePair<String, String>> entries);
    }
}
