using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents the optional settings for the fetch constructor.
    /// </summary>
    [DomName("RequestInit")]
    public sealed class FetchOptions
    {
        /// <summary>
        /// Gets or sets the HTTP method.
        /// </summary>
        [DomName("method")]
        public String? Method
        {
            // Every member is nullable, so a member the script never supplied stays null and can
            // be told apart from one it set.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the desired headers.
        /// </summary>
        [DomName("headers")]
        public Headers? Headers
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the body.
        /// </summary>
        [DomName("body")]
        public Object? Body
        {
            // Typed as Object so whatever body value the script passes is stored unchanged; this
            // class does no conversion.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the MIME type for the body.
        /// </summary>
        [DomName("mimeType")]
        public String? MimeType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the contraint signal.
        /// </summary>
        [DomName("signal")]
        public AbortSignal? Signal
        {
            // Null when the script passes no signal.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the optional mode.
        /// </summary>
        [DomName("mode")]
        public String? Mode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether the credentials should be used in the
        /// request.
        /// </summary>
        /// <remarks>
        /// Similar to XMLHttpRequest.withCredentials.
        /// </remarks>
        [DomName("credentials")]
        public String? Credentials
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether to use local caches.
        /// </summary>
        [DomName("cache")]
        public String? Cache
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether redirect to the <i>Location</i> header
        /// target is automatic.
        /// </summary>
        [DomName("redirect")]
        public String? Redirect
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the referral URL.
        /// </summary>
        [DomName("referrer")]
        public String? Referrer
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the optional referral policy.
        /// </summary>
        [DomName("referrerPolicy")]
        public String? ReferrerPolicy
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the subresource integrity value.
        /// </summary>
        [DomName("integrity")]
        public String? Integrity
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates if the request may stay alive once the page is gone.
        /// </summary>
        [DomName("keepalive")]
        public Boolean? KeepAlive
        {
            // Nullable so an absent member stays distinct from an explicit false.
            get;
            set;
        }
    }
}
