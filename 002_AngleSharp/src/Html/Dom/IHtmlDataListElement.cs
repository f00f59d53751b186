namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// The datalist element.
/// </summary>
[DomName("HTMLDataListElement")]
public interface IHtmlDataListElement : IHtmlElement
{
    /// <summary>
    /// Gets the options.
    /// </summary>
    [DomName("options")]
    [DomSameObject]
    IHtmlCollection<IHtmlOptionElement> Options { get; }
}
