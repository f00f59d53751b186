using System.Threading.Tasks;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface of a platform provided system which is used by
    /// the notification permission handling and the service worker container
    /// created with the notification provider-factories.
    /// </summary>
    public interface INotificationPlatform
    {
        /// <summary>
        /// Displays the notification to the user with any platform specific
        /// mechanism.
        /// </summary>
        /// <param name="notification">The notification to show.</param>
        /// <returns>The returned task.</returns>
        Task ShowAsync(Notification notification);

        /// <summary>
        /// Hides the notification with any platform specific mechanism.
        /// </summary>
        /// <param name="notification">The notification to close.</param>
        /// <returns>The returned task.</returns>
        Task CloseAsync(Notification notification);
    }
}
