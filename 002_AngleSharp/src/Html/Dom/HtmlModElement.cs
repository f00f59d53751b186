/*
 * Reflects the cite and datetime attributes of ins and del; cite is read as a URL through GetUrl
 * and datetime as the raw string.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The ins and del elements.
/// </summary>
sealed class HtmlModElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlModElement
{
    public String? Citation { get => GetUrl("cite"); set => SetString("cite", value); }
    public String? DateTime { get => GetString("datetime"); set => SetString("datetime", value); }
}
