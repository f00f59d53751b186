namespace AngleSharp.Io.NotificationsApi
{
    using AngleSharp.Io.Dom;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// A callback based platform for the Notifications API.
    /// </summary>
    public sealed class NotificationPlatform : INotificationPlatform
    {
        /// <summary>
        /// Gets or sets the callback for displaying notifications.
        /// </summary>
        public Func<Notification, Task> Show { get; set; }

        /// <summary>
        /// Gets or sets the callback for closing notifications.
        /// </summary>
        public Func<Notification, Task> Close { get; set; }

        /// <summary>
        /// Raises the show callback.
        /// </summary>
        public Task ShowAsync(Notification notification) =>
            Show?.Invoke(notification) ?? Task.CompletedTask;

        /// <summary>
        /// Raises the close callback.
        /// </summary>
        public Task CloseAsync(Notification notification) =>
            Close?.Invoke(notification) ?? Task.CompletedTask;
    }
}
