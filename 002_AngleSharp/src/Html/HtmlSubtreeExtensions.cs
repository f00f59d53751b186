// Stand-in: this project holds no HTML parser, so ParseHtmlSubtree parses nothing and throws
// NotSupportedException. It is here because Element.ParseSubtree calls it.
namespace AngleSharp.Html;

using AngleSharp.Dom;
using System;

/// <summary>
/// Parsing of HTML in the context of an element.
/// </summary>
static class HtmlSubtreeExtensions
{
    /// <summary>
    /// Would parse the given HTML as the contents of the element; always throws, as no HTML
    /// parser is available.
    /// </summary>
    public static IElement ParseHtmlSubtree(this Element element, String html) =>
        throw new NotSupportedException("No HTML parser is available to parse a subtree.");
}
