namespace AngleSharp.Browser;

/// <summary>
/// The priorities of the tasks of an event loop.
/// </summary>
public enum TaskPriority
{
    /// <summary>
    /// A normal task.
    /// </summary>
    Normal,
    /// <summary>
    /// A microtask, run before the next task.
    /// </summary>
    Microtask,
}
