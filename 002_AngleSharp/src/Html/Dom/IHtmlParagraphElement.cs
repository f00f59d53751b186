namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The p element.
/// </summary>
[DomName("HTMLParagraphElement")]
public interface IHtmlParagraphElement : IHtmlElement
{
}
