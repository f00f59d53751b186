using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Contains the current state of a transaction. Transactions have a
    /// life-cycle and become inactive after they are committed or aborted.
    /// </summary>
    public interface IIndexedDbTransaction : IDisposable
    {
        /// <summary>
        /// Raised when the transaction has been committed successfully.
        /// </summary>
        event Action Completed;

        /// <summary>
        /// Raised when the transaction has been aborted.
        /// </summary>
        event Action Aborted;

        /// <summary>
        /// If no other outstanding requests are made against this transaction,
        /// the user agent will then commit this transaction.
        /// </summary>
        void Commit();

        /// <summary>
        /// If a transaction is explicitly aborted, all requests executed in it
        /// are reverted even if previously committed.
        /// </summary>
        void Abort();

        /// <summary>
        /// Gets the mode that was used to create the transaction.
        /// </summary>
        IndexedDbTransactionMode Mode { get; }

        /// <summary>
        /// Gets whether the transaction has been completed. Completed means
        /// that it was either committed or aborted - and that the transaction
        /// must not be used anymore.
        /// </summary>
        Boolean IsCompleted { get; }

        /// <summary>
        /// Gets whether the transaction has been aborted. The operation might
        /// not be active anymore.
        /// </summary>
        Boolean IsAborted { get; }

        /// <summary>
        /// Gets the opened object store with the given name.
        /// </summary>
        /// <param name="name">The name of the store.</param>
        /// <returns>Instances an IDBObjectStore.</returns>
        IIndexedDbObjectStore GetObjectStore(String name);
    }
}
