namespace AngleSharp.Io.Reporting
{
    using System;

    /// <summary>
    /// Event arguments for report observations.
    /// </summary>
    public sealed class ReportEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes the event arguments.
        /// </summary>
        /// <param name="report">The observed report.</param>
        public ReportEventArgs(Report report)
        {
            // Null is not rejected here.
            Report = report;
        }

        /// <summary>
        /// The observed report.
        /// </summary>
        public Report Report { get; }
    }
}
