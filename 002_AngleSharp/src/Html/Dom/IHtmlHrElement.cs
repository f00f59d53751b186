namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The hr element.
/// </summary>
[DomName("HTMLHRElement")]
public interface IHtmlHrElement : IHtmlElement
{
}
