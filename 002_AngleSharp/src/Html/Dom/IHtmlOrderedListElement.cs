namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The ol element.
/// </summary>
[DomName("HTMLOListElement")]
public interface IHtmlOrderedListElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the reversed flag.
    /// </summary>
    [DomName("reversed")]
    Boolean IsReversed { get; set; }

    /// <summary>
    /// Gets or sets the start.
    /// </summary>
    [DomName("start")]
    Int32 Start { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    [DomName("type")]
    String? Type { get; set; }
}
