namespace AngleSharp.Io.Dom;

using System;

/// <summary>
/// The structured clone of a script engine, handed in among the services of a browsing context.
/// Without it, values are stored as they are.
/// </summary>
public interface IScriptValueCloner
{
    /// <summary>
    /// Gets the engine's undefined value.
    /// </summary>
    Object? Undefined { get; }

    /// <summary>
    /// Gives a structured clone of the value.
    /// </summary>
    /// <param name="value">The value to clone.</param>
    Object? Clone(Object? value);
}
