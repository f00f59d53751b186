namespace AngleSharp.Io.Dom
{
    using System;

    /// <summary>
    /// Represents a named entry in a directory.
    /// </summary>
    public sealed class FileSystemEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemEntry"/> class.
        /// </summary>
        /// <param name="id">The unique identity of the entry.</param>
        /// <param name="name">The display name of the entry.</param>
        public FileSystemEntry(String id, String name)
        {
            // A null or empty identity is rejected because the identity distinguishes entries. The
            // name alone may be empty.
            if (String.IsNullOrEmpty(id))
                throw new ArgumentException("An identity is required.", nameof(id));

            Id = id;
            // A null name becomes empty, so Name is never null.
            Name = name ?? String.Empty;
        }

        /// <summary>
        /// Gets the unique identity of the entry.
        /// </summary>
        public String Id { get; }

        /// <summary>
        /// Gets the display name of the entry.
        /// </summary>
        public String Name { get; }
    }

    /// <summary>
    /// Represents the to-be-serialized form of a push subscription.
    /// </summary>
    public sealed class PushSubscriptionData
    {
        /// <summary>
        /// Gets or sets the endpoint URL of the subscription.
        /// </summary>
        public String Endpoint { get; set; }

        /// <summary>
        /// Gets or sets the expiration time, in milliseconds after the
        /// epoch, if any.
        /// </summary>
        public Double? ExpirationTime { get; set; }

        /// <summary>
        /// Gets or sets the public key of the application server, if any.
        /// </summary>
        public Byte[] P256dh { get; set; }

        /// <summary>
        /// Gets or sets the authentication secret of the subscription,
        /// if any.
        /// </summary>
        public Byte[] Auth { get; set; }
    }
}
