namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The picture element.
/// </summary>
[DomName("HTMLPictureElement")]
public interface IHtmlPictureElement : IHtmlElement
{
}
