using System;
using System.Globalization;
using AngleSharp.Attributes;

namespace AngleSharp.Io.WebRtc
{
    /// <summary>
    /// Immutable candidate. Fields parsed from the candidate string stay null when the text does
    /// not match the expected layout.
    /// </summary>
    [DomName("RTCIceCandidate")]
    public sealed class RtcIceCandidate
    {
        [DomConstructor]
        public RtcIceCandidate(RtcIceCandidateInit candidate)
        {
            // At least one of sdpMid or sdpMLineIndex must be set. A null init also throws.
            if (candidate == null || (candidate.SdpMid == null && candidate.SdpMLineIndex == null))
            {
                throw new InvalidOperationException("Either sdpMid or sdpMLineIndex of the candidate is required.");
            }

            Candidate = candidate.Candidate ?? String.Empty;
            SdpMid = candidate.SdpMid;
            SdpMLineIndex = candidate.SdpMLineIndex;
            UsernameFragment = candidate.UsernameFragment;
            Parse();
        }

        /// <summary>
        /// The candidate string.
        /// </summary>
        [DomName("candidate")]
        public String Candidate { get; }

        /// <summary>
        /// The identifier of the media stream the transport belongs to.
        /// </summary>
        [DomName("sdpMid")]
        public String? SdpMid { get; }

        /// <summary>
        /// The zero-based index of the media stream the transport belongs to.
        /// </summary>
        [DomName("sdpMLineIndex")]
        public UInt16? SdpMLineIndex { get; }

        /// <summary>
        /// The unique representation of the candidate within all their
        /// generations.
        /// </summary>
        [DomName("foundation")]
        public String? Foundation { get; private set; }

        /// <summary>
        /// The component of the candidate.
        /// </summary>
        [DomName("component")]
        public RtcIceComponent? Component { get; private set; }

        /// <summary>
        /// The priority of the candidate.
        /// </summary>
        [DomName("priority")]
        public UInt32? Priority { get; private set; }

        /// <summary>
        /// The IP address of the candidate.
        /// </summary>
        [DomName("address")]
        public String? Address { get; private set; }

        /// <summary>
        /// The protocol of the candidate.
        /// </summary>
        [DomName("protocol")]
        public RtcIceProtocol? Protocol { get; private set; }

        /// <summary>
        /// The port of the candidate.
        /// </summary>
        [DomName("port")]
        public UInt16? Port { get; private set; }

        /// <summary>
        /// The type of the candidate.
        /// </summary>
        [DomName("type")]
        public RtcIceCandidateType? Type { get; private set; }

        /// <summary>
        /// The TCP type of the candidate.
        /// </summary>
        [DomName("tcpType")]
        public RtcIceTcpCandidateType? TcpType { get; private set; }

        /// <summary>
        /// The IP address of the base for the candidate.
        /// </summary>
        [DomName("relatedAddress")]
        public String? RelatedAddress { get; private set; }

        /// <summary>
        /// The port of the base for the candidate.
        /// </summary>
        [DomName("relatedPort")]
        public UInt16? RelatedPort { get; private set; }

        /// <summary>
        /// The username fragment that the ICE agent uses to authenticate.
        /// </summary>
        [DomName("usernameFragment")]
        public String? UsernameFragment { get; private set; }

        /// <summary>
        /// Round-trips only the init fields. The parsed fields are rebuilt from the candidate
        /// string when the result is passed back to the constructor.
        /// </summary>
        [DomName("toJSON")]
        public RtcIceCandidateInit ToJson()
        {
            return new RtcIceCandidateInit
            {
                Candidate = Candidate,
                SdpMid = SdpMid,
                SdpMLineIndex = SdpMLineIndex,
                UsernameFragment = UsernameFragment,
            };
        }

        private void Parse()
        {
            // A candidate consists of: foundation, component, protocol,
            // priority, address, port, and a type.
            var candidate = Candidate;
            // The "candidate:" prefix is optional and compared case-sensitively. 10 is the length
            // of "candidate:".
            if (candidate.StartsWith("candidate:", StringComparison.Ordinal))
            {
                candidate = candidate.Substring(10);
            }

            var tokens = candidate.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length < 8 || tokens[6] != "typ")
            {
                return;
            }

            // The protocol is matched case-insensitively. Any parse failure leaves all parsed
            // fields null, because nothing is assigned until every check passes.
            if (!TryParseEnum(tokens[2].ToLowerInvariant(), out RtcIceProtocol protocol))
            {
                return;
            }

            // NumberStyles.None rejects signs, whitespace and separators. Values above
            // UInt32.MaxValue fail.
            if (!UInt32.TryParse(tokens[3], NumberStyles.None, CultureInfo.InvariantCulture, out var priority))
            {
                return;
            }

            // A port above 65535 fails here and aborts the whole parse.
            if (!UInt16.TryParse(tokens[5], NumberStyles.None, CultureInfo.InvariantCulture, out var port))
            {
                return;
            }

            if (!TryParseEnum(tokens[7], out RtcIceCandidateType type))
            {
                return;
            }

            Foundation = tokens[0];
            // Only "1" and "2" map to a component. Any other token leaves Component null but does
            // not stop parsing.
            Component = tokens[1] == "1" ? RtcIceComponent.Rtp : tokens[1] == "2" ? RtcIceComponent.Rtcp : null;
            Protocol = protocol;
            Priority = priority;
            Address = tokens[4];
            Port = port;
            Type = type;

            // Trailing tokens are read as key/value pairs. An odd final token is ignored, and
            // unknown keys or invalid values are skipped.
            for (var index = 8; index + 1 < tokens.Length; index += 2)
            {
                var key = tokens[index];
                var value = tokens[index + 1];

                if (key == "raddr")
                {
                    RelatedAddress = value;
                }
                else if (key == "rport" && UInt16.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out var relatedPort))
                {
                    RelatedPort = relatedPort;
                }
                else if (key == "tcptype" && TryParseEnum(value, out RtcIceTcpCandidateType tcpType))
                {
                    TcpType = tcpType;
                }
                else if (key == "ufrag" && UsernameFragment == null)
                {
                    UsernameFragment = value;
                }
            }
        }

        private static Boolean TryParseEnum<T>(String value, out T result)
            where T : struct
        {
            // The first character must be a letter because Enum.TryParse also accepts numeric
            // strings, such as "5", which would map to undefined values.
            if (value.Length > 0 && Char.IsLetter(value[0]) && Enum.TryParse(value, true, out result))
            {
                return true;
            }

            result = default(T);
            return false;
        }
    }
}
