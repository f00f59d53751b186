using System;
using AngleSharp.Attributes;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Contains the open connection to a database. A database may not delete
    /// its object stores without a version-change transaction.
    /// </summary>
    public interface IIndexedDbDatabase
    {
        /// <summary>
        /// Raised when another connection or change requests a higher version.
        /// The first number is the requested version and the second number is
        /// the old version in this connection.
        /// </summary>
        event Action<Int64, Int64> VersionChangeRequested;

        /// <summary>
        /// Gets the database name.
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Gets the version of the database.
        /// </summary>
        Int64 Version { get; }

        /// <summary>
        /// Gets whether the connection has been closed.
        /// </summary>
        Boolean IsClosed { get; }

        /// <summary>
        /// Creates the store name. The transaction must be a version-change
        /// transaction and the name may not already exist.
        /// </summary>
        /// <param name="name">The store name.</param>
        /// <returns>The created store.</returns>
        IIndexedDbObjectStore CreateObjectStore(String name);

        /// <summary>
        /// Deletes the store name. The transaction must be a version-change
        /// transaction.
        /// </summary>
        /// <param name="name">The store name.</param>
        /// <returns>True if a store was deleted, otherwise false.</returns>
        Boolean DeleteObjectStore(String name);

        /// <summary>
        /// Starts a new transaction with the given scope and mode.
        /// </summary>
        /// <param name="storeName">The store name, or empty list for upgrades.</param>
        /// <param name="mode">The transaction mode.</param>
        /// <returns>The transaction.</returns>
        IIndexedDbTransaction BeginTransaction(String storeName, IndexedDbTransactionMode mode);

        /// <summary>
        /// Starts a new transaction with the given scope and mode.
        /// </summary>
        /// <param name="storeNames">The store names, or empty list for upgrades.</param>
        /// <param name="mode">The transaction mode.</param>
        /// <returns>The transaction.</returns>
        IIndexedDbTransaction BeginTransaction(String[] storeNames, IndexedDbTransactionMode mode);

        /// <summary>
        /// Closes the connection.
        /// </summary>
        void Close();
    }
}
