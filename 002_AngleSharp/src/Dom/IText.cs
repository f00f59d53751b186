namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// A text node.
/// </summary>
[DomName("Text")]
public interface IText : INode
{
}
