/*
 * Shared event-type strings, so registering a handler and dispatching an event both use the same
 * name.
 */
using System;

namespace AngleSharp.Io.WebRtc
{
    internal static class RtcEventNames
    {
        public static readonly String NegotiationNeeded = "negotiationneeded";
        public static readonly String IceCandidate = "icecandidate";
        public static readonly String SignalingStateChange = "signalingstatechange";
        public static readonly String IceGatheringStateChange = "icegatheringstatechange";
        public static readonly String IceConnectionStateChange = "iceconnectionstatechange";
        public static readonly String ConnectionStateChange = "connectionstatechange";
        public static readonly String DataChannel = "datachannel";
        /// <summary>
        /// RtcDataChannel's event accessors add and remove listeners under the names from Open
        /// down, and its Dispatch calls reuse these same fields, so both sides stay matched if a
        /// value changes.
        /// </summary>
        public static readonly String Open = "open";
        public static readonly String Message = "message";
        public static readonly String Closing = "closing";
        public static readonly String Close = "close";
        public static readonly String Error = "error";
        public static readonly String BufferedAmountLow = "bufferedamountlow";
    }
}
