namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A signal that tells if an operation was aborted.
/// </summary>
[DomName("AbortSignal")]
public interface IAbortSignal
{
    /// <summary>
    /// Gets if the signal was aborted.
    /// </summary>
    [DomName("aborted")]
    Boolean IsAborted { get; }
}
