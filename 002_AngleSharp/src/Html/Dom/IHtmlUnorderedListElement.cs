namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The ul element.
/// </summary>
[DomName("HTMLUListElement")]
public interface IHtmlUnorderedListElement : IHtmlElement
{
}
