using System;
using System.Runtime.CompilerServices;
using System.Text.Json;
using AngleSharp.Attributes;
using AngleSharp.Browser.Dom;
using AngleSharp.Dom;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Extensions for browser navigator objects.
    /// </summary>
    [DomExposed("Navigator")]
    public static class NavigatorExtensions
    {
        /// <summary>
        /// Weak tables attach one instance to each navigator without keeping the navigator alive.
        /// </summary>
        private static readonly ConditionalWeakTable<INavigator, Clipboard> DeniedClipboards =
            new ConditionalWeakTable<INavigator, Clipboard>();

        private static readonly ConditionalWeakTable<INavigator, Permissions> PermissionsByNavigator =
            new ConditionalWeakTable<INavigator, Permissions>();

        /// <summary>
        /// Gets the Permissions interface for the provided navigator, if supported.
        /// </summary>
        [DomName("permissions"), DomAccessor(Accessors.Getter)]
        public static Permissions Permissions(this INavigator navigator)
        {
            var context = GetContext(navigator);
            var policy = context?.GetService<IPermissionPolicy>();
            // The instance is cached per navigator, but the origin is resolved on each use, so it
            // follows the currently active document.
            return policy == null ? null : PermissionsByNavigator.GetValue(navigator, _ => new Permissions(policy, () => LockManager.GetOrigin(context.Active?.DefaultView)));
        }

        /// <summary>
        /// Gets the preferred language provided by the navigator.
        /// </summary>
        [DomName("language"), DomAccessor(Accessors.Getter)]
        public static String Language(this INavigator navigator)
        {
            // Relies on Languages never returning an empty array.
            return Languages(navigator)[0];
        }

        /// <summary>
        /// Gets the preferred languages list provided by the navigator.
        /// </summary>
        [DomName("languages"), DomAccessor(Accessors.Getter)]
        public static String[] Languages(this INavigator navigator)
        {
            // A copy is returned so callers cannot change the navigator's shared list.
            return (String[])(((navigator as Navigator)?.Languages ?? Navigator.GetLanguages(null)).Clone());
        }

        /// <summary>
        /// Checks if the navigator has set cookies enabled or cannot determine it.
        /// </summary>
        [DomName("cookieEnabled"), DomAccessor(Accessors.Getter)]
        public static Boolean CookieEnabled(this INavigator navigator)
        {
            // Always reports true, whatever the cookie configuration.
            return true;
        }

        /// <summary>
        /// Gets the number of hardware cores / concurrent threads available.
        /// </summary>
        [DomName("hardwareConcurrency"), DomAccessor(Accessors.Getter)]
        public static Int32 HardwareConcurrency(this INavigator navigator)
        {
            return Environment.ProcessorCount;
        }

        /// <summary>
        /// Gets the maximum touch points supported by the current device.
        /// </summary>
        [DomName("maxTouchPoints"), DomAccessor(Accessors.Getter)]
        public static Int32 MaxTouchPoints(this INavigator navigator)
        {
            return 0;
        }

        /// <summary>
        /// Gets a value indicating whether the navigator is controlled by automation; always false.
        /// </summary>
        [DomName("webdriver"), DomAccessor(Accessors.Getter)]
        public static Boolean Webdriver(this INavigator navigator)
        {
            return false;
        }

        /// <summary>
        /// Gets a clipboard access object if supported by the current implementation.
        /// </summary>
        /// <param name="navigator">The navigator that hosts the Clipboard API.</param>
        public static Clipboard Clipboard(this INavigator navigator)
        {
            var factory = GetContext(navigator)?.GetService<IClipboardProviderFactory>();
            return factory == null ? null : factory.GetClipboard(navigator);
        }

        /// <summary>
        /// Gets a clipboard access object or an inert clipboard denied by policy.
        /// </summary>
        [DomName("clipboard"), DomAccessor(Accessors.Getter)]
        public static Clipboard ClipboardOrDenied(this INavigator navigator)
        {
            // The denied fallback is cached so the same object is returned on every access. Its
            // read and write calls throw NotAllowedError.
            return Clipboard(navigator) ?? DeniedClipboards.GetValue(navigator, _ => new Clipboard(new DeniedClipboardPlatform()));
        }

        /// <summary>
        /// Gets an object to request device locations if supported by the current implementation.
        /// </summary>
        [DomName("geolocation"), DomAccessor(Accessors.Getter)]
        public static Geolocation Geolocation(this INavigator navigator)
        {
            var factory = GetContext(navigator)?.GetService<IGeolocationProviderFactory>();
            return factory == null ? null : factory.GetGeolocation(navigator);
        }

        /// <summary>
        /// Gets the StorageManager object for querying estimated storage requirements.
        /// </summary>
        [DomName("storage"), DomAccessor(Accessors.Getter)]
        public static StorageManager Storage(this INavigator navigator)
        {
            var factory = GetContext(navigator)?.GetService<IStorageManagerProviderFactory>();
            return factory == null ? null : factory.GetStorageManager(navigator);
        }

        /// <summary>
        /// Gets the Service Worker container for the current navigator when registration is supported.
        /// </summary>
        [DomName("serviceWorker"), DomAccessor(Accessors.Getter)]
        public static ServiceWorkerContainer ServiceWorker(this INavigator navigator)
        {
            var context = GetContext(navigator);
            var origin = context?.Active?.Url;

            // Null when there is no active URL or it is not potentially trustworthy, and also
            // below when no provider factory is registered.
            if (String.IsNullOrEmpty(origin) || !ServiceWorkerContainer.IsPotentiallyTrustworthy(new Url(origin)))
            {
                return null;
            }

            return context.GetService<IServiceWorkerProviderFactory>()?.GetServiceWorkerContainer(navigator);
        }

        /// <summary>
        /// Sends queued best-effort fire-and-forget data to the specified URL.
        /// </summary>
        [DomName("sendBeacon")]
        public static Boolean SendBeacon(this INavigator navigator, String url)
        {
            return SendBeacon(navigator, url, null);
        }

        /// <summary>
        /// Sends queued best-effort fire-and-forget data to the specified URL.
        /// </summary>
        [DomName("sendBeacon")]
        public static Boolean SendBeacon(this INavigator navigator, String url, Object data)
        {
            // The context may be null when the navigator is not a Navigator.
            return BeaconSender.Send(GetContext(navigator), url, data);
        }

        /// <summary>
        /// Gets the Lock Manager for the navigator's storage-key context.
        /// </summary>
        [DomName("locks"), DomAccessor(Accessors.Getter)]
        public static LockManager Locks(this INavigator navigator)
        {
            var context = GetContext(navigator);

            if (context == null)
            {
                return null;
            }

            var scope = LockManager.GetScopeKey(context);
            // A new manager is created on each access, but lock state is shared through
            // LockRegistry by scope key.
            return String.IsNullOrEmpty(scope) ? null : new LockManager(scope);
        }

        internal static IBrowsingContext GetContext(this INavigator navigator)
        {
            // Only the concrete Navigator carries a context. Any other INavigator gets null here,
            // so every context-based feature returns null.
            return (navigator as Navigator)?.Context;
        }
    }
}
