namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// A heading element, h1 to h6.
/// </summary>
[DomName("HTMLHeadingElement")]
public interface IHtmlHeadingElement : IHtmlElement
{
}
