namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The root of a shadow tree.
/// </summary>
[DomName("ShadowRoot")]
public interface IShadowRoot : INode
{
    /// <summary>
    /// Gets the element that hosts the shadow tree.
    /// </summary>
    [DomName("host")]
    IElement? Host { get; }
}
