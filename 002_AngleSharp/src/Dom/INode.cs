namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// A node of the DOM tree.
/// </summary>
[DomName("Node")]
public interface INode
{
}
