namespace AngleSharp.Io.Reporting
{
    using System;

    /// <summary>
    /// Well-known types of reports.
    /// </summary>
    public static class ReportTypes
    {
        /// <summary>
        /// Gets the type of network error reports.
        /// </summary>
        public static readonly String NetworkError = "network-error";

        /// <summary>
        /// Gets the type of deprecation reports.
        /// </summary>
        public static readonly String Deprecation = "deprecation";

        /// <summary>
        /// Gets the type of intervention reports.
        /// </summary>
        public static readonly String Intervention = "intervention";

        /// <summary>
        /// Gets the type of crash reports.
        /// </summary>
        public static readonly String Crash = "crash";

        /// <summary>
        /// Gets the type of CSP violation reports.
        /// </summary>
        public static readonly String CspViolation = "csp-violation";
    }
}
