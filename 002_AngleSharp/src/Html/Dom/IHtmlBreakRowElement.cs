namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The br element.
/// </summary>
[DomName("HTMLBRElement")]
public interface IHtmlBreakRowElement : IHtmlElement
{
}
