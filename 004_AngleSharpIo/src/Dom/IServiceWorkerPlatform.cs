using AngleSharp.Io;
using System;
using System.Threading;
using System.Threading.Tasks;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface of a platform provided service worker implementation
    /// which is used by the service worker instances created with the service
    /// worker provider-factories.
    /// </summary>
    public interface IServiceWorkerPlatform
    {
        /// <summary>
        /// Installs the service worker with any platform specific
        /// installation mechanism. The installation typically dispatches an
        /// install event so that it might catch the promise of a previous task
        /// by calling <see cref="ServiceWorker.ThrowIfInstallPendingAsync"/>
        /// on the given instance.
        /// </summary>
        /// <param name="worker">The service worker to install.</param>
        /// <returns>The returned task.</returns>
        Task InstallAsync(ServiceWorker worker);

        /// <summary>
        /// Activates the service worker with any platform specific
        /// activation mechanism.
        /// </summary>
        /// <param name="worker">The service worker to activate.</param>
        /// <returns>The returned task.</returns>
        Task ActivateAsync(ServiceWorker worker);

        /// <summary>
        /// Checks for an update of the service worker. The
        /// <see cref="ServiceWorker.LatestResponse"/> of the given instance
        /// either contains the latest response or the updated response will be
        /// assigned with <see cref="ServiceWorker.AssignLatestResponse"/>.
        /// </summary>
        /// <param name="worker">The service worker to check for an update.</param>
        /// <returns>True if there is an updated response, otherwise false.</returns>
        Task<Boolean> CheckForUpdateAsync(ServiceWorker worker);

        /// <summary>
        /// Sends the provided message with a platform specific mechanism.
        /// </summary>
        /// <param name="worker">The service worker to send the message to.</param>
        /// <param name="message">The message to send.</param>
        void PostMessage(ServiceWorker worker, Object message);

        /// <summary>
        /// Fetches the request at the service worker with a platform specific
        /// mechanism. This is typically not handled by the service worker
        /// instance on its own.
        /// </summary>
        /// <param name="worker">The service worker to fetch the request with.</param>
        /// <param name="request">The request to fetch at the service worker.</param>
        /// <param name="cancel">The cancellation token.</param>
        /// <returns>The fetched response.</returns>
        Task<IResponse> FetchAsync(ServiceWorker worker, Request request, CancellationToken cancel);
    }
}
