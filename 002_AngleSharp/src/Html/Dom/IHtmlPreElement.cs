namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The pre element.
/// </summary>
[DomName("HTMLPreElement")]
public interface IHtmlPreElement : IHtmlElement
{
}
