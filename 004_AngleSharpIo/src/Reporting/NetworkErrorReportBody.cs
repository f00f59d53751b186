namespace AngleSharp.Io.Reporting
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A Network Error Logging event.
    /// </summary>
    public sealed class NetworkErrorReportBody : ReportBody
    {
        /// <summary>
        /// The probability that this type of event was included in sampling.
        /// </summary>
        public Double SamplingFraction
        {
            get;
            set;
        } = 1;

        /// <summary>
        /// Whether the event occurred during DNS, connection, or an HTTP request.
        /// </summary>
        public String Phase
        {
            get;
            set;
        } = String.Empty;

        /// <summary>
        /// A low-cardinality NEL result or error type.
        /// </summary>
        public String Type
        {
            get;
            set;
        } = String.Empty;

        /// <summary>
        /// The IP address of the server that returned a response, when known.
        /// </summary>
        public String ServerIp
        {
            get;
            set;
        } = String.Empty;

        /// <summary>
        /// The protocol used to fetch the resource, when known.
        /// </summary>
        public String Protocol
        {
            get;
            set;
        } = String.Empty;

        /// <summary>
        /// The sanitized referrer of the resource, when known.
        /// </summary>
        public String Referrer
        {
            get;
            set;
        } = String.Empty;

        /// <summary>
        /// The HTTP method of the resource, when known.
        /// </summary>
        public String Method
        {
            get;
            set;
        } = String.Empty;

        /// <summary>
        /// The observed HTTP status code; zero represents no HTTP response.
        /// </summary>
        public Int32 StatusCode
        {
            // Zero means no HTTP response was received, such as a DNS or connection failure.
            get;
            set;
        }

        /// <summary>
        /// The milliseconds elapsed from the pertinent navigation start or fetch start.
        /// </summary>
        public Int64 ElapsedTime
        {
            get;
            set;
        }

        /// <inheritdoc />
        public override IReadOnlyDictionary<String, Object> ToDictionary() => new Dictionary<String, Object>(StringComparer.Ordinal)
        {
            ["sampling_fraction"] = SamplingFraction,
            ["elapsed_time"] = ElapsedTime,
            ["phase"] = Phase,
            ["type"] = Type,
            ["server_ip"] = ServerIp,
            ["protocol"] = Protocol,
            ["referrer"] = Referrer,
            ["method"] = Method,
            ["status_code"] = StatusCode,
        };
    }
}
