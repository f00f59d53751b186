namespace AngleSharp.Io.PushApi
{
    using AngleSharp.Io.Dom;
    using System;
    using System.Security.Cryptography;
    using System.Threading.Tasks;

    /// <summary>
    /// Default test platform for the Push API.
    /// </summary>
    public sealed class PushPlatform : IPushPlatform
    {
        /// <summary>
        /// 65 bytes is the size of an uncompressed P-256 point: one prefix byte plus two 32-byte
        /// coordinates.
        /// </summary>
        private const Int32 PublicKeyLength = 65;
        private const Int32 AuthLength = 16;

        /// <summary>
        /// Gets or sets the callback for creating subscriptions.
        /// </summary>
        public Func<String, String, PushSubscriptionOptions, Task<PushSubscriptionData>> Subscribe { get; set; }

        /// <summary>
        /// Gets or sets the callback for removing subscriptions.
        /// </summary>
        public Func<PushSubscription, Task> Unsubscribe { get; set; }

        /// <summary>
        /// Gets or sets the callback for dispatching push events.
        /// </summary>
        public Func<ServiceWorker, PushMessageData, Task> Dispatch { get; set; }

        /// <summary>
        /// Creates a new or existing subscription.
        /// </summary>
        public Task<PushSubscriptionData> SubscribeAsync(String origin, String scope, PushSubscriptionOptions options)
        {
            // A missing callback, or one that returns null, yields a new random subscription.
            return Subscribe?.Invoke(origin, scope, options) ?? Task.FromResult(CreateSubscription());
        }

        /// <summary>
        /// Removes the subscription on the push server.
        /// </summary>
        public Task UnsubscribeAsync(PushSubscription subscription) =>
            Unsubscribe?.Invoke(subscription) ?? Task.CompletedTask;

        /// <summary>
        /// Instructs the worker to dispatch the prepared event.
        /// </summary>
        public Task DispatchAsync(ServiceWorker worker, PushMessageData data) =>
            Dispatch?.Invoke(worker, data) ?? Task.CompletedTask;

        private static PushSubscriptionData CreateSubscription()
        {
            var publicKey = CreateRandomBytes(PublicKeyLength);
            // The first byte is the uncompressed-point prefix; the remaining bytes stay random.
            publicKey[0] = 0x04;

            return new PushSubscriptionData
            {
                Endpoint = "https://push.invalid/" + Guid.NewGuid().ToString("N"),
                P256dh = publicKey,
                Auth = CreateRandomBytes(AuthLength),
            };
        }

        private static Byte[] CreateRandomBytes(Int32 length)
        {
            var buffer = new Byte[length];

            // Uses a cryptographic random source for the key and auth bytes.
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(buffer);
            }

            return buffer;
        }
    }
}
