namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// An HTML element whose name is no HTML tag and no valid custom element name.
/// </summary>
[DomName("HTMLUnknownElement")]
public interface IHtmlUnknownElement : IElement
{
}
