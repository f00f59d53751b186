namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The head element.
/// </summary>
[DomName("HTMLHeadElement")]
public interface IHtmlHeadElement : IHtmlElement
{
}
