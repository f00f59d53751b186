namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A text node.
/// </summary>
[DomName("Text")]
public interface IText : ICharacterData
{
    /// <summary>
    /// Gets the whole text.
    /// </summary>
    [DomName("wholeText")]
    String Text { get; }

    /// <summary>
    /// Gets the assigned slot.
    /// </summary>
    [DomName("assignedSlot")]
    IElement? AssignedSlot { get; }

    /// <summary>
    /// Splits the node at the offset and returns the second part.
    /// </summary>
    [DomName("splitText")]
    IText Split(Int32 offset);

}
