using AngleSharp.Attributes;
using AngleSharp.Io.Reporting;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the callback which receives the reports collected by an observer.
    /// </summary>
    /// <param name="reports">The collected reports.</param>
    /// <param name="observer">The observer which collected the reports.</param>
    [DomName("ReportingObserverCallback")]
    public delegate void ReportingObserverCallback(Report[] reports, ReportingObserver observer);
}
