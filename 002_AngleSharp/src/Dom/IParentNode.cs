namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The members of nodes that may have children.
/// </summary>
[DomName("ParentNode")]
[DomNoInterfaceObject]
public interface IParentNode
{
    /// <summary>
    /// Gets the children.
    /// </summary>
    [DomName("children")]
    [DomSameObject]
    IHtmlCollection<IElement> Children { get; }

    /// <summary>
    /// Gets the first element child.
    /// </summary>
    [DomName("firstElementChild")]
    IElement? FirstElementChild { get; }

    /// <summary>
    /// Gets the last element child.
    /// </summary>
    [DomName("lastElementChild")]
    IElement? LastElementChild { get; }

    /// <summary>
    /// Gets the child element count.
    /// </summary>
    [DomName("childElementCount")]
    Int32 ChildElementCount { get; }

    /// <summary>
    /// Inserts the nodes after the last child.
    /// </summary>
    [DomName("append")]
    void Append(params INode[] nodes);

    /// <summary>
    /// Inserts the nodes before the first child.
    /// </summary>
    [DomName("prepend")]
    void Prepend(params INode[] nodes);

    /// <summary>
    /// Returns the first descendant element that matches the selectors.
    /// </summary>
    [DomName("querySelector")]
    IElement? QuerySelector(String selectors);

    /// <summary>
    /// Returns all descendant elements that match the selectors.
    /// </summary>
    [DomName("querySelectorAll")]
    IHtmlCollection<IElement> QuerySelectorAll(String selectors);
}
