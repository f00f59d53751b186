using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Represents the WebIDL dictionary RTCOfferOptions.
    /// </summary>
    [DomName("RTCOfferOptions")]
    public sealed class RtcOfferOptions
    {
        /// <summary>
        /// Indicates if ICE restart needs to be performed.
        /// </summary>
        [DomName("iceRestart")]
        public Boolean IceRestart { get; set; }
    }

    /// <summary>
    /// Represents the WebIDL dictionary RTCAnswerOptions.
    /// </summary>
    [DomName("RTCAnswerOptions")]
    public sealed class RtcAnswerOptions
    {
    }
}
