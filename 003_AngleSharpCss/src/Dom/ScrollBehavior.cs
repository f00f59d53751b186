namespace AngleSharp.Css.Dom;

/// <summary>
/// How scrolling moves to its target.
/// </summary>
public enum ScrollBehavior
{
    /// <summary>As the scroll-behavior property says.</summary>
    Auto,
    /// <summary>In one jump.</summary>
    Instant,
    /// <summary>Smoothly.</summary>
    Smooth,
}

/// <summary>
/// Where an element is aligned when scrolled into view.
/// </summary>
public enum ScrollLogicalPosition
{
    /// <summary>At the start.</summary>
    Start,
    /// <summary>In the middle.</summary>
    Center,
    /// <summary>At the end.</summary>
    End,
    /// <summary>At the nearest edge, or not moved when already in view.</summary>
    Nearest,
}
