using System;
using System.Threading.Tasks;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface of a platform provided push system which is used
    /// by the push manager and service worker global scopes provided with the
    /// push provider-factories.
    /// </summary>
    public interface IPushPlatform
    {
        /// <summary>
        /// Creates the subscription of a service worker registration with a
        /// platform specific mechanism. This call might fail with an exception
        /// if the subscription is not available.
        /// </summary>
        /// <param name="origin">The origin which caused the operation.</param>
        /// <param name="scope">The scope of the service worker registration.</param>
        /// <param name="options">The options for the subscription.</param>
        /// <returns>The subscription data of the created subscription.</returns>
        Task<PushSubscriptionData> SubscribeAsync(String origin, String scope, PushSubscriptionOptions options);

        /// <summary>
        /// Removes the current subscription with a platform specific mechanism.
        /// </summary>
        /// <param name="subscription">The subscription to remove.</param>
        /// <returns>The returned task.</returns>
        Task UnsubscribeAsync(PushSubscription subscription);

        /// <summary>
        /// Dispatches a received push message to the service worker with a
        /// platform specific mechanism.
        /// </summary>
        /// <param name="worker">The service worker receiving the push event.</param>
        /// <param name="data">The received message data.</param>
        /// <returns>The returned task.</returns>
        Task DispatchAsync(ServiceWorker worker, PushMessageData data);
    }
}
