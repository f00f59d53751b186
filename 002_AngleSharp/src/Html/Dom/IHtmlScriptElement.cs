namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// The script element.
/// </summary>
[DomName("HTMLScriptElement")]
public interface IHtmlScriptElement : INode
{
}
