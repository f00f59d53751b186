namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The modes of a shadow root.
/// </summary>
[DomLiterals]
public enum ShadowRootMode
{
    /// <summary>
    /// The shadow root can be reached from script.
    /// </summary>
    [DomName("open")]
    Open,
    /// <summary>
    /// The shadow root is hidden from script.
    /// </summary>
    [DomName("closed")]
    Closed,
}
