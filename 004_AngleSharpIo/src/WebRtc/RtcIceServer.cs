using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;
using System.Linq;

namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Represents the WebIDL dictionary RTCIceServer.
    /// </summary>
    [DomName("RTCIceServer")]
    public sealed class RtcIceServer
    {
        /// <summary>
        /// The single or multiple URLs to connect to.
        /// </summary>
        [DomName("urls")]
        public RtcIceServerUrls Urls { get; set; } = new(Array.Empty<string>());

        /// <summary>
        /// The username to use with the ICE server.
        /// </summary>
        [DomName("username")]
        public string Username { get; set; }

        /// <summary>
        /// The credential to use with the ice server.
        /// </summary>
        [DomName("credential")]
        public string Credential { get; set; }

        /// <summary>
        /// The URL array is copied, so the indexer setter on the clone cannot change the original's
        /// URLs.
        /// </summary>
        internal RtcIceServer Clone() => new()
        {
            Urls = new RtcIceServerUrls((Urls?.Values ?? Array.Empty<string>()).ToArray()),
            Username = Username,
            Credential = Credential,
        };

        /// <summary>
        /// Throws Syntax when there are no URLs or when a URL is malformed. Throws InvalidAccess
        /// when a turn or turns URL has no username or credential.
        /// </summary>
        internal void Validate()
        {
            if (Urls == null || Urls.Values.Length == 0)
            {
                throw new DomException(DomError.Syntax);
            }

            foreach (var url in Urls.Values)
            {
                // A null URL gives -1 here, so the name comes out empty and the URL is rejected as
                // a syntax error.
                var scheme = url?.IndexOf(':') ?? -1;
                // The scheme must be non-empty. A URL starting with ':' leaves the name empty and
                // is rejected.
                var name = scheme > 0 ? url[..scheme].ToLowerInvariant() : string.Empty;

                // Case-insensitive scheme check. "stun:" with nothing after the colon is rejected
                // too.
                if (name is not ("stun" or "stuns" or "turn" or "turns") || scheme == url.Length - 1)
                {
                    throw new DomException(DomError.Syntax);
                }

                // Credentials are checked per URL, so one turn URL in a list is enough to require
                // both values. An empty string counts as present.
                if (name is "turn" or "turns" && (Username == null || Credential == null))
                {
                    throw new DomException(DomError.InvalidAccess);
                }
            }
        }
    }
}
