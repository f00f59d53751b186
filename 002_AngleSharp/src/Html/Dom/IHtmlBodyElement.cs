namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom.Events;

/// <summary>
/// The body element.
/// </summary>
[DomName("HTMLBodyElement")]
public interface IHtmlBodyElement : IHtmlElement, IWindowEventHandlers
{
}
