using AngleSharp.Attributes;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the possible modes for an indexed database transaction.
    /// </summary>
    public enum IndexedDbTransactionMode
    {
        /// <summary>
        /// The transaction is read-only, i.e. the window is allowed to read
        /// from stores and in scope index.
        /// </summary>
        ReadOnly,

        /// <summary>
        /// The transaction is read-write, i.e. the window is allowed to read
        /// from and write to the stores and indexes in scope.
        /// </summary>
        ReadWrite,

        /// <summary>
        /// The transaction is a version change operation, i.e. no other
        /// operations may happen in this scope.
        /// </summary>
        VersionChange,
    }

    /// <summary>
    /// Defines the possible states of an indexed database request.
    /// </summary>
    public enum IndexedDbRequestState
    {
        /// <summary>
        /// The request is still processing.
        /// </summary>
        Pending,

        /// <summary>
        /// The request has been successfully completed.
        /// </summary>
        Success,

        /// <summary>
        /// The request has failed.
        /// </summary>
        Error,

        /// <summary>
        /// The request is waiting on existing connections or requests.
        /// </summary>
        Blocked,
    }

    /// <summary>
    /// Defines the direction for indexed database cursors.
    /// </summary>
    public enum IndexedDbCursorDirection
    {
        /// <summary>
        /// The cursor starts at the lowest as possible key and goes up.
        /// </summary>
        Next,

        /// <summary>
        /// The cursor starts at the highest as possible key and goes down.
        /// </summary>
        Prev,
    }
}
