namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The collection of all elements of a document.
/// </summary>
[DomName("HTMLAllCollection")]
public interface IHtmlAllCollection : IHtmlCollection<IElement>
{
}
