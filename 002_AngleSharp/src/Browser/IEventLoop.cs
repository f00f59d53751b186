namespace AngleSharp.Browser;

/// <summary>
/// The event loop of a browsing context, on which scripts run.
/// </summary>
public interface IEventLoop
{
}
