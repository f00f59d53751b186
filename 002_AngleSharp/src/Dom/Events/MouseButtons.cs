namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The mouse buttons that are pressed.
/// </summary>
[Flags]
public enum MouseButtons
{
    /// <summary>
    /// No button is pressed.
    /// </summary>
    None = 0,
    /// <summary>
    /// The main button, usually the left one.
    /// </summary>
    Primary = 1,
    /// <summary>
    /// The secondary button, usually the right one.
    /// </summary>
    Secondary = 2,
    /// <summary>
    /// The wheel or middle button.
    /// </summary>
    Auxiliary = 4,
}
