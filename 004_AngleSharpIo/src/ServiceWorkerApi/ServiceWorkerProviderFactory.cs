namespace AngleSharp.Io.ServiceWorkerApi
{
    using AngleSharp.Browser.Dom;
    using AngleSharp.Dom;
    using AngleSharp.Io.Dom;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Factory for service worker container instances. Every navigator
    /// receives its own, cached container instance, all of them sharing
    /// one registry.
    /// </summary>
    public sealed class ServiceWorkerProviderFactory : IServiceWorkerProviderFactory
    {
        #region Fields

        /// <summary>
        /// One registry shared by the containers of all navigators.
        /// </summary>
        private readonly ServiceWorkerRegistry _registry;
        private readonly ConditionalWeakTable<INavigator, ServiceWorkerContainer> _containers;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a new factory with the given registry.
        /// </summary>
        /// <param name="registry">The registry to work with.</param>
        public ServiceWorkerProviderFactory(ServiceWorkerRegistry registry)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
            _containers = new ConditionalWeakTable<INavigator, ServiceWorkerContainer>();
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public ServiceWorkerContainer GetServiceWorkerContainer(INavigator navigator)
        {
            if (navigator is not null)
            {
                var context = navigator.GetContext();

                if (context is not null)
                {
                    // Attach runs on every call, including when a cached container is returned,
                    // and is skipped while the navigator has no context.
                    _registry.Attach(context);
                }

                // Cached per navigator with weak keys; the client URL comes from a delegate on
                // each use, so it follows the active document.
                return _containers.GetValue(navigator, _ =>
                    new ServiceWorkerContainer(_registry, () =>
                        GetClientUrl(navigator)));
            }

            return null;
        }

        private static Url GetClientUrl(INavigator navigator)
        {
            var url = navigator.GetContext()?.Active?.Url;
            // No active document or an empty URL gives a null client URL.
            return (!String.IsNullOrEmpty(url) ? new Url(url!) : null);
        }

        #endregion
    }
}
