namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The th element.
/// </summary>
[DomName("HTMLTableHeaderCellElement")]
public interface IHtmlTableHeaderCellElement : IHtmlTableCellElement
{
    /// <summary>
    /// Gets or sets the scope.
    /// </summary>
    [DomName("scope")]
    String? Scope { get; set; }
}
