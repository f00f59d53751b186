using System;
using System.Threading.Tasks;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface for the retrieval of permissions.
    /// </summary>
    public interface IPermissionPolicy
    {
        /// <summary>
        /// Raised when the state of a permission has been changed.
        /// </summary>
        event EventHandler<PermissionChangedEventArgs> Changed;

        /// <summary>
        /// Gets if a permission is currently supported. When a permission is
        /// not supported the state will always be prompt.
        /// </summary>
        /// <param name="name">The name of the permission.</param>
        /// <returns>
        /// True if supported otherwise false. Return values may only change
        /// when the accept languages or the user agent has been changed.
        /// </returns>
        Boolean IsSupported(String name);

        /// <summary>
        /// Queries the state of the specified permission for the given origin.
        /// </summary>
        /// <param name="origin">The origin which has caused the operation.</param>
        /// <param name="name">The name of the permission.</param>
        /// <returns>The state of the permission.</returns>
        PermissionState Query(String origin, String name);

        /// <summary>
        /// Requests the state of the specified permission for the given origin. This
        /// call will most likely prompt the user for a confirmation. If the permission
        /// is not supported the call will not have any effect.
        /// </summary>
        /// <param name="origin">The origin which has caused the operation.</param>
        /// <param name="name">The name of the permission.</param>
        /// <returns>The returned task.</returns>
        Task<PermissionState> RequestAsync(String origin, String name);
    }
}
