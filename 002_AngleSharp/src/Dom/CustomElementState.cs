namespace AngleSharp.Dom;

/// <summary>
/// The custom element state of an element.
/// </summary>
enum CustomElementState
{
    /// <summary>
    /// A plain element that may still be upgraded; every element starts here.
    /// </summary>
    Uncustomized,
    /// <summary>
    /// The host is constructing the custom element.
    /// </summary>
    Constructing,
    /// <summary>
    /// The element is a defined custom element.
    /// </summary>
    Custom,
    /// <summary>
    /// The construction failed; the element is never tried again.
    /// </summary>
    Failed,
}
