namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// The controls of a form.
/// </summary>
[DomName("HTMLFormControlsCollection")]
public interface IHtmlFormControlsCollection : IHtmlCollection<IHtmlElement>
{
}
