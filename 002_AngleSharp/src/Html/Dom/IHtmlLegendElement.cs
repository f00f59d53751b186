namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The legend element.
/// </summary>
[DomName("HTMLLegendElement")]
public interface IHtmlLegendElement : IHtmlElement
{
    /// <summary>
    /// Gets the form.
    /// </summary>
    [DomName("form")]
    IHtmlFormElement? Form { get; }
}
