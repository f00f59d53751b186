using AngleSharp.Attributes;
using AngleSharp.Browser;
using AngleSharp.Dom;
using AngleSharp.Io.Reporting;
using System;
using System.Collections.Generic;

namespace AngleSharp.Io.Dom;

/// <summary>
/// Represents the Reporting Observer API.
/// </summary>
[DomName("ReportingObserver")]
[DomExposed("Window")]
public sealed class ReportingObserver
{
    private readonly IWindow _window;
    private readonly ReportingObserverCallback _callback;
    private readonly HashSet<String>? _types;
    private readonly Boolean _buffered;
    private readonly List<Report> _records;

    /// <summary>
    /// Creates an observer.
    /// </summary>
    [DomConstructor]
    public ReportingObserver(IWindow window, ReportingObserverCallback callback)
        : this(window, callback, null)
    {
    }

    /// <summary>
    /// Creates an observer with options.
    /// </summary>
    [DomConstructor]
    public ReportingObserver(
        IWindow window,
        ReportingObserverCallback callback,
        ReportingObserverOptions? options)
    {
        // Null window or callback fails here rather than later inside observe or notify.
        _window = window ?? throw new ArgumentNullException(nameof(window));
        _callback = callback ?? throw new ArgumentNullException(nameof(callback));
        // Null or empty types means every report type passes the filter.
        _types = options?.Types is not { Length: > 0 }
            ? null
            : new HashSet<String>(options.Types, StringComparer.Ordinal);
        _buffered = options?.Buffered ?? false;
        _records = new List<Report>();
    }

    /// <summary>
    /// Starts observing new or buffered reports.
    /// </summary>
    [DomName("observe")]
    public void Observe()
    {
        // Registration happens before the buffered reports are replayed, so reports arriving
        // during replay are still delivered.
        var buffered = WindowReports.For(_window).Register(this);
        if (_buffered)
        {
            foreach (var report in buffered)
                Add(report);
        }
    }

    /// <summary>
    /// Stops observing reports.
    /// </summary>
    [DomName("disconnect")]
    public void Disconnect() => WindowReports.For(_window).Unregister(this);

    /// <summary>
    /// Clears and returns pending reports.
    /// </summary>
    [DomName("takeRecords")]
    public Report[] TakeRecords()
    {
        // The copy and clear happen under one lock so a report added concurrently is never lost
        // between them.
        lock (_records)
        {
            var result = _records.ToArray();
            _records.Clear();
            return result;
        }
    }

    /// <summary>
    /// Only the transition from empty to one pending record schedules a notification; later records
    /// join that batch.
    /// </summary>
    internal void Add(Report report)
    {
        if (_types != null && !_types.Contains(report.Type))
            return;

        Boolean firstRecord;
        lock (_records)
        {
            // Computed inside the lock so two concurrent adds cannot both schedule a notification.
            firstRecord = _records.Count == 0;
            _records.Add(report);
        }

        if (firstRecord)
        {
            // Without an event loop the callback runs synchronously on the adding thread.
            var loop = _window.Document?.Context?.GetService<IEventLoop>();
            if (loop == null)
                Notify();
            else
                loop.Enqueue(Notify, TaskPriority.Microtask);
        }
    }

    /// <summary>
    /// The batch can already be empty if takeRecords ran first, and then the callback is skipped.
    /// </summary>
    private void Notify()
    {
        var records = TakeRecords();
        if (records.Length > 0)
            _callback(records, this);
    }
}

/// <summary>
/// Represents observation options.
/// </summary>
[DomName("ReportingObserverOptions")]
public sealed class ReportingObserverOptions
{
    /// <summary>
    /// The report types to include.
    /// </summary>
    [DomName("types")]
    public String[]? Types { get; set; }

    /// <summary>
    /// Returns whether buffered reports should be delivered.
    /// </summary>
    [DomName("buffered")]
    public Boolean Buffered { get; set; }
}
