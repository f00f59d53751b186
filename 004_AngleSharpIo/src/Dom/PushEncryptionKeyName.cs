using AngleSharp.Attributes;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the keys of the push messages according to the specification.
    /// </summary>
    [DomName("PushEncryptionKeyName")]
    [DomLiterals]
    public enum PushEncryptionKeyName
    {
        /// <summary>
        /// A BASE64 encoded ECDH key for the client.
        /// </summary>
        [DomName("p256dh")]
        P256dh,

        /// <summary>
        /// A BASE64 encoded secret for the client.
        /// </summary>
        [DomName("auth")]
        Auth
    }
}
