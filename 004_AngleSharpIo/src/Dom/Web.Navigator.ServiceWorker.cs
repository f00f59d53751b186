using System;
using AngleSharp.Attributes;
using AngleSharp.Browser.Dom;
using AngleSharp.Dom;

namespace AngleSharp.Io.Dom
{
    public static partial class NavigatorExtensions
    {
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
    }
}
