/*
 * Reflects the source element's src, srcset, sizes, type and media attributes; src is read as a
 * URL through GetUrl, the others as strings, and every setter stores the given string.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The source element.
/// </summary>
sealed class HtmlSourceElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlSourceElement
{
    public String? Source { get => GetUrl("src"); set => SetString("src", value); }
    public String? SourceSet { get => GetString("srcset"); set => SetString("srcset", value); }
    public String? Sizes { get => GetString("sizes"); set => SetString("sizes", value); }
    public String? Type { get => GetString("type"); set => SetString("type", value); }
    public String? Media { get => GetString("media"); set => SetString("media", value); }
}
