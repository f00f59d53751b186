namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using AngleSharp.Io.PermissionsApi;
using System;
using System.Threading.Tasks;

/// <summary>
/// A notification shown through the INotificationPlatform among the services of the window's
/// context, once the notifications permission is granted.
/// </summary>
[DomName("Notification")]
[DomExposed("Window")]
public sealed class Notification
{
    private readonly INotificationPlatform? _platform;

    /// <summary>
    /// Creates the notification and shows it when the permission is granted.
    /// </summary>
    /// <param name="window">The window that shows it.</param>
    /// <param name="title">The title.</param>
    /// <param name="body">The optional text.</param>
    [DomConstructor]
    public Notification(IWindow window, String title, String? body = null)
    {
        Title = title ?? String.Empty;
        Body = body ?? String.Empty;
        _platform = window?.Document?.Context?.GetService<INotificationPlatform>();

        if (_platform is not null && GetPermission(window) == NotificationPermission.Granted)
        {
            _ = _platform.ShowAsync(this);
        }
    }

    /// <summary>
    /// Gets the title.
    /// </summary>
    [DomName("title")]
    public String Title { get; }

    /// <summary>
    /// Gets the text.
    /// </summary>
    [DomName("body")]
    public String Body { get; }

    /// <summary>
    /// Closes the notification.
    /// </summary>
    [DomName("close")]
    public void Close() => _platform?.CloseAsync(this);

    /// <summary>
    /// Gets the notifications permission of the window's origin; without a policy it is granted.
    /// </summary>
    /// <param name="window">The window.</param>
    [DomName("permission"), DomAccessor(Accessors.Getter)]
    public static NotificationPermission GetPermission(IWindow? window) =>
        ToNotificationPermission(Permissions.ForWindow(window)?.GetState(PermissionNames.Notifications) ?? PermissionState.Granted);

    /// <summary>
    /// Asks for the notifications permission.
    /// </summary>
    /// <param name="window">The window.</param>
    [DomName("requestPermission")]
    public static async Task<NotificationPermission> RequestPermission(IWindow? window)
    {
        var permissions = Permissions.ForWindow(window);
        return ToNotificationPermission(permissions is null
            ? PermissionState.Granted
            : await permissions.RequestAsync(PermissionNames.Notifications).ConfigureAwait(false));
    }

    private static NotificationPermission ToNotificationPermission(PermissionState state) => state switch
    {
        PermissionState.Granted => NotificationPermission.Granted,
        PermissionState.Denied => NotificationPermission.Denied,
        _ => NotificationPermission.Default,
    };
}
