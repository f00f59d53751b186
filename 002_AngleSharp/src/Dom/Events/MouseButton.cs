namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;

/// <summary>
/// The mouse button that changed its state.
/// </summary>
public enum MouseButton
{
    /// <summary>
    /// The main button, usually the left one.
    /// </summary>
    Primary = 0,
    /// <summary>
    /// The wheel or middle button.
    /// </summary>
    Auxiliary = 1,
    /// <summary>
    /// The secondary button, usually the right one.
    /// </summary>
    Secondary = 2,
}
