namespace AngleSharp.Io.WebRtc
{
    using AngleSharp.Attributes;
    using System;

    /// <summary>
    /// The mutable initializer of the WebRTC session description object.
    /// </summary>
    [DomName("RTCSessionDescriptionInit")]
    public sealed class RtcSessionDescriptionInit
    {
        /// <summary>
        /// Gets or sets the type of the session description.
        /// </summary>
        [DomName("type")]
        public RtcSdpType? Type
        {
            // Nullable so an initializer can leave the type unset; the public
            // RtcSessionDescription constructor rejects that with an InvalidOperationException.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Session Description Protocol text.
        /// </summary>
        [DomName("sdp")]
        public String Sdp
        {
            get;
            set;
        }
            = String.Empty;
    }
}
