namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The col or colgroup element.
/// </summary>
[DomName("HTMLTableColElement")]
public interface IHtmlTableColumnElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the number of spanned columns.
    /// </summary>
    [DomName("span")]
    Int32 Span { get; set; }
}
