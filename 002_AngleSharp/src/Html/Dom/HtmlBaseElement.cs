namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The base element: its href resolves against the document's address, not the base.
/// </summary>
sealed class HtmlBaseElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlBaseElement
{
    public String Href
    {
        get => GetAttribute("href") is { } href && new Url(new Url(((IDocument)Owner!).Url), href) is { IsInvalid: false } url ? url.Href : ((IDocument)Owner!).Url;
        set => SetAttribute("href", value);
    }

    public String? Target { get => GetString("target"); set => SetString("target", value); }
}
