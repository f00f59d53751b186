namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The li element.
/// </summary>
[DomName("HTMLLIElement")]
public interface IHtmlListItemElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    [DomName("value")]
    Int32? Value { get; set; }
}
