namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

/// <summary>
/// The datalist element: its options are its descendant options.
/// </summary>
sealed class HtmlDataListElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlDataListElement
{
    private HtmlCollection<IHtmlOptionElement>? _options;

    public IHtmlCollection<IHtmlOptionElement> Options => _options ??= new(() => GetDescendants().OfType<IHtmlOptionElement>());
}
