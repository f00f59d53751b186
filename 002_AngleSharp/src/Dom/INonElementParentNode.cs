namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The lookup by id of parents that are no elements.
/// </summary>
[DomName("NonElementParentNode")]
[DomNoInterfaceObject]
public interface INonElementParentNode
{
    /// <summary>
    /// Returns the first element with the given id.
    /// </summary>
    [DomName("getElementById")]
    IElement? GetElementById(String elementId);
}
