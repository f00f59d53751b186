namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The span element.
/// </summary>
[DomName("HTMLSpanElement")]
public interface IHtmlSpanElement : IHtmlElement
{
}
