using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents the internal transaction which is used to process upgrade
    /// requests. It is only available as parameter to the upgrade handler of
    /// the request.
    /// </summary>
    public interface IIndexedDbUpgradeTransaction
    {
        /// <summary>
        /// Gets the old version of the database before the upgrade.
        /// </summary>
        Int64 OldVersion { get; }

        /// <summary>
        /// Gets the new version of the database which is requested in the
        /// upgrade. The database has a transactional version.
        /// </summary>
        Int64 NewVersion { get; }

        /// <summary>
        /// Creates an object store with a specified name. If the name is
        /// already used then the handler might fail the request.
        /// </summary>
        /// <param name="name">The name of the store.</param>
        /// <returns>The newly created object store.</returns>
        IIndexedDbObjectStore CreateObjectStore(String name);

        /// <summary>
        /// Deletes an object store with the given name. If the store is not in
        /// use then this method does not have any effect.
        /// </summary>
        /// <param name="name">The name of the store.</param>
        /// <returns>True if in use and removed, otherwise false.</returns>
        Boolean DeleteObjectStore(String name);

        /// <summary>
        /// Gets the object store for this transaction.
        /// </summary>
        /// <param name="name">Specifies the name of the new object store.</param>
        /// <returns>Returns an IDBObjectStore.</returns>
        IIndexedDbObjectStore GetObjectStore(String name);
    }
}
