namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// An HTML document.
/// </summary>
[DomName("HTMLDocument")]
public interface IHtmlDocument : IDocument
{
}
