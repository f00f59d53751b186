namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;

/// <summary>
/// The units of the deltas of a wheel event.
/// </summary>
public enum WheelMode
{
    /// <summary>
    /// The deltas are in pixels.
    /// </summary>
    [DomName("DOM_DELTA_PIXEL")]
    Pixel = 0,
    /// <summary>
    /// The deltas are in lines.
    /// </summary>
    [DomName("DOM_DELTA_LINE")]
    Line = 1,
    /// <summary>
    /// The deltas are in pages.
    /// </summary>
    [DomName("DOM_DELTA_PAGE")]
    Page = 2,
}
