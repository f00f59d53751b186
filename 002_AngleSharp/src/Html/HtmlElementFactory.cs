namespace AngleSharp.Html;

using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using System;
using System.Collections.Generic;

/// <summary>
/// Creates HTML elements: an unknown element for a name that is neither an HTML tag nor a valid
/// custom element name, a plain HTML element otherwise. Names are compared as given.
/// </summary>
sealed class HtmlElementFactory : IElementFactory<Document, HtmlElement>
{
    /// <summary>
    /// The elements of the HTML standard, with the obsolete ones that still have an interface of
    /// their own.
    /// </summary>
    static readonly HashSet<String> KnownNames = new(StringComparer.Ordinal)
    {
        "a", "abbr", "acronym", "address", "area", "article", "aside", "audio", "b", "base",
        "basefont", "bdi", "bdo", "big", "blockquote", "body", "br", "button", "canvas", "caption",
        "center", "cite", "code", "col", "colgroup", "data", "datalist", "dd", "del", "details",
        "dfn", "dialog", "dir", "div", "dl", "dt", "em", "embed", "fieldset", "figcaption",
        "figure", "font", "footer", "form", "frame", "frameset", "h1", "h2", "h3", "h4", "h5",
        "h6", "head", "header", "hgroup", "hr", "html", "i", "iframe", "img", "input", "ins",
        "kbd", "label", "legend", "li", "link", "listing", "main", "map", "mark", "marquee",
        "menu", "meta", "meter", "nav", "nobr", "noembed", "noframes", "noscript", "object", "ol",
        "optgroup", "option", "output", "p", "param", "picture", "plaintext", "pre", "progress",
        "q", "rb", "rp", "rt", "rtc", "ruby", "s", "samp", "script", "search", "section",
        "select", "slot", "small", "source", "span", "strike", "strong", "style", "sub",
        "summary", "sup", "table", "tbody", "td", "template", "textarea", "tfoot", "th", "thead",
        "time", "title", "tr", "track", "tt", "u", "ul", "var", "video", "wbr", "xmp",
    };

    /// <summary>
    /// Valid custom element names give a plain HTML element, ready to be upgraded.
    /// </summary>
    public HtmlElement Create(Document document, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None) =>
        KnownNames.Contains(localName) || CustomElementRegistry.IsValidName(localName) ?
            new HtmlElement(document, localName, prefix, flags) :
            new HtmlUnknownElement(document, localName, prefix, flags);

    internal static readonly HtmlElementFactory Instance = new();
}
