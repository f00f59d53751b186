namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The caption element.
/// </summary>
[DomName("HTMLTableCaptionElement")]
public interface IHtmlTableCaptionElement : IHtmlElement
{
}
