/*
 * Turns an SVG local name into an element. A case-sensitive lookup in a table of creators picks
 * the specialized class for six known names, and any other name becomes a plain SvgElement. One
 * shared Instance serves all callers.
 */
namespace AngleSharp.Svg;

using AngleSharp.Dom;
using AngleSharp.Svg.Dom;
using System;
using System.Collections.Generic;

sealed class SvgElementFactory : IElementFactory<Document, SvgElement>
{
    /// <summary>
    /// Only the generic fallback receives flags. The specialized creators set their own flags
    /// instead; desc, for example, gets Special, Scoped and HtmlTip.
    /// </summary>
    public SvgElement Create(Document document, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None) =>
        creators.TryGetValue(localName, out var creator) ? creator(document, prefix) : new(document, localName, prefix, flags);

    /// <summary>
    /// The comparison is ordinal, so a name that differs only in letter case misses the table and
    /// yields a generic element.
    /// </summary>
    readonly Dictionary<String, Creator> creators = new(StringComparer.Ordinal)
    {
        { TagNames.Svg, static (document, prefix) => new SvgSvgElement(document, prefix) },
        { TagNames.Circle, static (document, prefix) => new SvgCircleElement(document, prefix) },
        { TagNames.Desc, static (document, prefix) => new SvgDescElement(document, prefix) },
        { TagNames.ForeignObject, static (document, prefix) => new SvgForeignObjectElement(document, prefix) },
        { TagNames.Title, static (document, prefix) => new SvgTitleElement(document, prefix) },
        { TagNames.Style, static (document, prefix) => new SvgStyleElement(document, prefix) },
    };

    private delegate SvgElement Creator(Document owner, String? prefix);

    internal static readonly SvgElementFactory Instance = new();
}
