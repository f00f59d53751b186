namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event of an error, e.g. in a script.
/// </summary>
[DomName("ErrorEvent")]
public class ErrorEvent : Event
{
    /// <summary>
    /// Creates a new error event.
    /// </summary>
    public ErrorEvent(String type, Boolean bubbles, Boolean cancelable, String message, String fileName, Int32 line, Int32 column, Exception? error)
        : base(type, bubbles, cancelable)
    {
        Message = message;
        FileName = fileName;
        Line = line;
        Column = column;
        Error = error;
    }

    /// <summary>
    /// Gets the message of the error.
    /// </summary>
    [DomName("message")]
    public String Message { get; }

    /// <summary>
    /// Gets the file in which the error happened.
    /// </summary>
    [DomName("filename")]
    public String FileName { get; }

    /// <summary>
    /// Gets the line of the error.
    /// </summary>
    [DomName("lineno")]
    public Int32 Line { get; }

    /// <summary>
    /// Gets the column of the error.
    /// </summary>
    [DomName("colno")]
    public Int32 Column { get; }

    /// <summary>
    /// Gets the error itself, if known.
    /// </summary>
    [DomName("error")]
    public Exception? Error { get; }
}
