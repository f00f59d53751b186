using System;
using System.Threading.Tasks;
using AngleSharp.Dom;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines a marker for a pending database request.
    /// </summary>
    public interface IIndexedDbRequest<T>
    {
        /// <summary>
        /// Gets the current state of the asynchronous database request.
        /// </summary>
        IndexedDbRequestState State { get; }

        /// <summary>
        /// Gets whether the request has completed. This is the case when it is
        /// in the list of completed requests.
        /// </summary>
        Boolean IsCompleted { get; }

        /// <summary>
        /// Gets if the request has ended with an error. This is the case when
        /// it is in the list of completed requests and failed.
        /// </summary>
        Boolean HasError { get; }

        /// <summary>
        /// Gets the result of the request if it has been successfully completed.
        /// </summary>
        T Result { get; }

        /// <summary>
        /// Gets the error of the request if it has been completed and failed.
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// Gets the task that becomes completed as soon as this request has
        /// been completed.
        /// </summary>
        /// <returns>The task that has been created.</returns>
        Task<T> WaitAsync();

        /// <summary>
        /// Raised when the database request has been successfully completed.
        /// </summary>
        event Action<T> Succeeded;

        /// <summary>
        /// Raised when the request fails.
        /// </summary>
        event Action<Exception> Failed;

        /// <summary>
        /// Raised when this request is blocking earlier request(s).
        /// </summary>
        event Action Blocked;
    }
}
