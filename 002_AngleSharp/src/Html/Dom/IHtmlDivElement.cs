namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The div element.
/// </summary>
[DomName("HTMLDivElement")]
public interface IHtmlDivElement : IHtmlElement
{
}
