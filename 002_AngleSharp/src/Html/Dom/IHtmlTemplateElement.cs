namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// The template element.
/// </summary>
[DomName("HTMLTemplateElement")]
public interface IHtmlTemplateElement : IHtmlElement
{
    /// <summary>
    /// Gets the content.
    /// </summary>
    [DomName("content")]
    IDocumentFragment Content { get; }
}
