namespace AngleSharp.Io.ServiceWorkerApi
{
    using AngleSharp.Io.Dom;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Action-based implementation of the service worker platform, enabling
    /// simple customization by delegates.
    /// </summary>
    public sealed class ServiceWorkerPlatform : IServiceWorkerPlatform
    {
        #region Properties

        /// <summary>
        /// Gets or sets the action that is invoked to install a service worker.
        /// </summary>
        public Func<ServiceWorker, Task> Install
        {
            // Every delegate may stay unset; the matching method then returns a completed task,
            // and a delegate that returns a null task is treated the same way.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the action that is invoked to activate a service worker.
        /// </summary>
        public Func<ServiceWorker, Task> Activate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the action that is invoked to check for an update.
        /// </summary>
        public Func<ServiceWorker, Task<bool>> CheckForUpdate
        {
            // With no delegate, or a null task from it, no update is reported.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the action that is invoked to receive a message.
        /// </summary>
        public Action<ServiceWorker, Object> Message
        {
            // PostMessage runs synchronously; with no delegate the message is dropped.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the action that is invoked to perform a fetch.
        /// </summary>
        public Func<ServiceWorker, Request, CancellationToken, Task<IResponse>> Fetch
        {
            // With no delegate, or a null task from it, FetchAsync completes with a null response.
            get;
            set;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public Task InstallAsync(ServiceWorker worker) =>
            Install?.Invoke(worker) ?? Task.CompletedTask;

        /// <inheritdoc />
        public Task ActivateAsync(ServiceWorker worker) =>
            Activate?.Invoke(worker) ?? Task.CompletedTask;

        /// <inheritdoc />
        public Task<bool> CheckForUpdateAsync(ServiceWorker worker) =>
            CheckForUpdate?.Invoke(worker) ?? Task.FromResult(false);

        /// <inheritdoc />
        public void PostMessage(ServiceWorker worker, Object message) =>
            Message?.Invoke(worker, message);

        /// <inheritdoc />
        public Task<IResponse> FetchAsync(ServiceWorker worker, Request request, CancellationToken cancel) =>
            Fetch?.Invoke(worker, request, cancel) ?? Task.FromResult<IResponse>(null);

        #endregion
    }
}
