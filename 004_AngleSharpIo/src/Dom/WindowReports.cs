/*
 * Keeps a rolling buffer of recent reports for each window, along with the ReportingObservers that
 * receive them. For attaches one instance to a window through a weak table and seeds it from the
 * ReportingService. Register returns the buffer for buffered delivery. Add buffers each report,
 * then forwards it to a snapshot of the observers.
 */
using AngleSharp.Dom;
using AngleSharp.Io.Reporting;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace AngleSharp.Io.Dom;

internal sealed class WindowReports
{
    private const Int32 BufferSize = 100;
    private static readonly ConditionalWeakTable<IWindow, WindowReports> Instances = new();
    private readonly List<Report> _buffer = new();
    private readonly List<ReportingObserver> _observers = new();

    /// <summary>
    /// The reports of a window are those that the ReportingService of its browsing context
    /// queues; the ones still queued when the window is first asked for fill the buffer.
    /// </summary>
    public static WindowReports For(IWindow window) => Instances.GetValue(
        window,
        static window =>
        {
            var reports = new WindowReports();

            if (window.Document?.Context?.GetService<ReportingService>() is ReportingService service)
            {
                foreach (var report in service.GetReports())
                    reports.Add(report);

                // Reports queued after creation reach this instance through the event.
                service.ReportQueued += (_, e) => reports.Add(e.Report);
            }

            return reports;
        });

    public Report[] Register(ReportingObserver observer)
    {
        lock (_buffer)
        {
            // Registering the same observer twice keeps one entry, so it gets each report once.
            if (!_observers.Contains(observer))
                _observers.Add(observer);

            return _buffer.ToArray();
        }
    }

    public void Unregister(ReportingObserver observer)
    {
        lock (_buffer)
        {
            _observers.Remove(observer);
        }
    }

    public void Add(Report report)
    {
        ReportingObserver[] observers;
        lock (_buffer)
        {
            _buffer.Add(report);
            // Only the newest 100 are kept; adding the 101st drops the oldest.
            if (_buffer.Count > BufferSize)
                _buffer.RemoveAt(0);

            // Observers are called outside the lock from a copy, so their callbacks may register
            // or unregister.
            observers = _observers.ToArray();
        }

        foreach (var observer in observers)
            observer.Add(report);
    }
}
