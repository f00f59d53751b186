/*
 * Maps an element's local name to the object that represents it in an HTML document. Create first
 * looks the name up in Classes and, on a hit, calls the constructor stored there, passing the
 * document, name, prefix and flags through unchanged. On a miss, a name listed in KnownNames, or
 * one that CustomElementRegistry.IsValidName accepts, becomes a plain HtmlElement, and every other
 * name becomes an HtmlUnknownElement. Because Classes is checked first, names such as "command",
 * "keygen" and "menuitem" still get their classes though KnownNames lacks them. Both tables
 * compare ordinally, so "h3" gives an HtmlHeadingElement, while "H3" matches neither table and is
 * decided only by IsValidName.
 */
namespace AngleSharp.Html;

using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using System;
using System.Collections.Generic;

/// <summary>
/// Creates HTML elements: the element class of a name that has one, an unknown element for a name
/// that is neither an HTML tag nor a valid custom element name, a plain HTML element otherwise.
/// Names are compared as given.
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
    /// The names that have an element class of their own, with its constructor.
    /// </summary>
    static readonly Dictionary<String, Func<Document, String, String?, NodeFlags, HtmlElement>> Classes = new(StringComparer.Ordinal)
    {
        ["a"] = (d, n, p, f) => new HtmlAnchorElement(d, n, p, f),
        ["area"] = (d, n, p, f) => new HtmlAreaElement(d, n, p, f),
        ["audio"] = (d, n, p, f) => new HtmlAudioElement(d, n, p, f),
        ["base"] = (d, n, p, f) => new HtmlBaseElement(d, n, p, f),
        ["blockquote"] = (d, n, p, f) => new HtmlQuoteElement(d, n, p, f),
        ["body"] = (d, n, p, f) => new HtmlBodyElement(d, n, p, f),
        ["br"] = (d, n, p, f) => new HtmlBreakRowElement(d, n, p, f),
        ["button"] = (d, n, p, f) => new HtmlButtonElement(d, n, p, f),
        ["canvas"] = (d, n, p, f) => new HtmlCanvasElement(d, n, p, f),
        ["caption"] = (d, n, p, f) => new HtmlTableCaptionElement(d, n, p, f),
        ["col"] = (d, n, p, f) => new HtmlTableColumnElement(d, n, p, f),
        ["colgroup"] = (d, n, p, f) => new HtmlTableColumnElement(d, n, p, f),
        ["command"] = (d, n, p, f) => new HtmlCommandElement(d, n, p, f),
        ["data"] = (d, n, p, f) => new HtmlDataElement(d, n, p, f),
        ["datalist"] = (d, n, p, f) => new HtmlDataListElement(d, n, p, f),
        ["del"] = (d, n, p, f) => new HtmlModElement(d, n, p, f),
        ["details"] = (d, n, p, f) => new HtmlDetailsElement(d, n, p, f),
        ["dialog"] = (d, n, p, f) => new HtmlDialogElement(d, n, p, f),
        ["div"] = (d, n, p, f) => new HtmlDivElement(d, n, p, f),
        ["embed"] = (d, n, p, f) => new HtmlEmbedElement(d, n, p, f),
        ["fieldset"] = (d, n, p, f) => new HtmlFieldSetElement(d, n, p, f),
        ["form"] = (d, n, p, f) => new HtmlFormElement(d, n, p, f),
        ["h1"] = (d, n, p, f) => new HtmlHeadingElement(d, n, p, f),
        ["h2"] = (d, n, p, f) => new HtmlHeadingElement(d, n, p, f),
        ["h3"] = (d, n, p, f) => new HtmlHeadingElement(d, n, p, f),
        ["h4"] = (d, n, p, f) => new HtmlHeadingElement(d, n, p, f),
        ["h5"] = (d, n, p, f) => new HtmlHeadingElement(d, n, p, f),
        ["h6"] = (d, n, p, f) => new HtmlHeadingElement(d, n, p, f),
        ["head"] = (d, n, p, f) => new HtmlHeadElement(d, n, p, f),
        ["hr"] = (d, n, p, f) => new HtmlHrElement(d, n, p, f),
        ["html"] = (d, n, p, f) => new HtmlHtmlElement(d, n, p, f),
        ["iframe"] = (d, n, p, f) => new HtmlInlineFrameElement(d, n, p, f),
        ["img"] = (d, n, p, f) => new HtmlImageElement(d, n, p, f),
        ["input"] = (d, n, p, f) => new HtmlInputElement(d, n, p, f),
        ["ins"] = (d, n, p, f) => new HtmlModElement(d, n, p, f),
        ["keygen"] = (d, n, p, f) => new HtmlKeygenElement(d, n, p, f),
        ["label"] = (d, n, p, f) => new HtmlLabelElement(d, n, p, f),
        ["legend"] = (d, n, p, f) => new HtmlLegendElement(d, n, p, f),
        ["li"] = (d, n, p, f) => new HtmlListItemElement(d, n, p, f),
        ["link"] = (d, n, p, f) => new HtmlLinkElement(d, n, p, f),
        ["listing"] = (d, n, p, f) => new HtmlPreElement(d, n, p, f),
        ["map"] = (d, n, p, f) => new HtmlMapElement(d, n, p, f),
        ["marquee"] = (d, n, p, f) => new HtmlMarqueeElement(d, n, p, f),
        ["menu"] = (d, n, p, f) => new HtmlMenuElement(d, n, p, f),
        ["menuitem"] = (d, n, p, f) => new HtmlMenuItemElement(d, n, p, f),
        ["meta"] = (d, n, p, f) => new HtmlMetaElement(d, n, p, f),
        ["meter"] = (d, n, p, f) => new HtmlMeterElement(d, n, p, f),
        ["object"] = (d, n, p, f) => new HtmlObjectElement(d, n, p, f),
        ["ol"] = (d, n, p, f) => new HtmlOrderedListElement(d, n, p, f),
        ["optgroup"] = (d, n, p, f) => new HtmlOptionsGroupElement(d, n, p, f),
        ["option"] = (d, n, p, f) => new HtmlOptionElement(d, n, p, f),
        ["output"] = (d, n, p, f) => new HtmlOutputElement(d, n, p, f),
        ["p"] = (d, n, p, f) => new HtmlParagraphElement(d, n, p, f),
        ["param"] = (d, n, p, f) => new HtmlParamElement(d, n, p, f),
        ["picture"] = (d, n, p, f) => new HtmlPictureElement(d, n, p, f),
        ["pre"] = (d, n, p, f) => new HtmlPreElement(d, n, p, f),
        ["progress"] = (d, n, p, f) => new HtmlProgressElement(d, n, p, f),
        ["q"] = (d, n, p, f) => new HtmlQuoteElement(d, n, p, f),
        ["script"] = (d, n, p, f) => new HtmlScriptElement(d, n, p, f),
        ["select"] = (d, n, p, f) => new HtmlSelectElement(d, n, p, f),
        ["slot"] = (d, n, p, f) => new HtmlSlotElement(d, n, p, f),
        ["source"] = (d, n, p, f) => new HtmlSourceElement(d, n, p, f),
        ["span"] = (d, n, p, f) => new HtmlSpanElement(d, n, p, f),
        ["style"] = (d, n, p, f) => new HtmlStyleElement(d, n, p, f),
        ["table"] = (d, n, p, f) => new HtmlTableElement(d, n, p, f),
        ["tbody"] = (d, n, p, f) => new HtmlTableSectionElement(d, n, p, f),
        ["td"] = (d, n, p, f) => new HtmlTableDataCellElement(d, n, p, f),
        ["template"] = (d, n, p, f) => new HtmlTemplateElement(d, n, p, f),
        ["textarea"] = (d, n, p, f) => new HtmlTextAreaElement(d, n, p, f),
        ["tfoot"] = (d, n, p, f) => new HtmlTableSectionElement(d, n, p, f),
        ["th"] = (d, n, p, f) => new HtmlTableHeaderCellElement(d, n, p, f),
        ["thead"] = (d, n, p, f) => new HtmlTableSectionElement(d, n, p, f),
        ["time"] = (d, n, p, f) => new HtmlTimeElement(d, n, p, f),
        ["title"] = (d, n, p, f) => new HtmlTitleElement(d, n, p, f),
        ["tr"] = (d, n, p, f) => new HtmlTableRowElement(d, n, p, f),
        ["track"] = (d, n, p, f) => new HtmlTrackElement(d, n, p, f),
        ["ul"] = (d, n, p, f) => new HtmlUnorderedListElement(d, n, p, f),
        ["video"] = (d, n, p, f) => new HtmlVideoElement(d, n, p, f),
        ["xmp"] = (d, n, p, f) => new HtmlPreElement(d, n, p, f),
    };

    /// <summary>
    /// Valid custom element names give a plain HTML element, ready to be upgraded.
    /// </summary>
    public HtmlElement Create(Document document, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None) =>
        Classes.TryGetValue(localName, out var create) ? create(document, localName, prefix, flags) :
        KnownNames.Contains(localName) || CustomElementRegistry.IsValidName(localName) ?
            new HtmlElement(document, localName, prefix, flags) :
            new HtmlUnknownElement(document, localName, prefix, flags);

    /// <summary>
    /// A single shared factory: Create keeps no per-call state and only reads the two static
    /// tables, which nothing in this class changes after they are built, so one instance can serve
    /// every document.
    /// </summary>
    internal static readonly HtmlElementFactory Instance = new();
}
