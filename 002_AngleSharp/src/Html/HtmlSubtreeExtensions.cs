namespace AngleSharp.Html;

using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Svg.Dom;
using AngleSharp.Text;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Parsing of HTML in the context of an element: the HtmlAgilityPack package reads the text,
/// and the nodes of this DOM are built from its tree.
/// </summary>
static class HtmlSubtreeExtensions
{
    /// <summary>
    /// The names of SVG elements and attributes that are not all lowercase, by their lowercase
    /// form, as the HTML parser adjusts them.
    /// </summary>
    private static readonly Dictionary<String, String> SvgNames = String.Join(" ",
        "altGlyph altGlyphDef altGlyphItem animateColor animateMotion animateTransform clipPath feBlend",
        "feColorMatrix feComponentTransfer feComposite feConvolveMatrix feDiffuseLighting feDisplacementMap",
        "feDistantLight feDropShadow feFlood feFuncA feFuncB feFuncG feFuncR feGaussianBlur feImage feMerge",
        "feMergeNode feMorphology feOffset fePointLight feSpecularLighting feSpotLight feTile feTurbulence",
        "foreignObject glyphRef linearGradient radialGradient textPath attributeName attributeType",
        "baseFrequency baseProfile calcMode clipPathUnits diffuseConstant edgeMode filterUnits",
        "gradientTransform gradientUnits kernelMatrix kernelUnitLength keyPoints keySplines keyTimes",
        "lengthAdjust limitingConeAngle markerHeight markerUnits markerWidth maskContentUnits maskUnits",
        "numOctaves pathLength patternContentUnits patternTransform patternUnits pointsAtX pointsAtY",
        "pointsAtZ preserveAlpha preserveAspectRatio primitiveUnits refX refY repeatCount repeatDur",
        "requiredExtensions requiredFeatures specularConstant specularExponent spreadMethod startOffset",
        "stdDeviation stitchTiles surfaceScale systemLanguage tableValues targetX targetY textLength",
        "viewBox viewTarget xChannelSelector yChannelSelector zoomAndPan")
        .Split(' ').ToDictionary(m => m.ToAsciiLowercase(), StringComparer.Ordinal);

    /// <summary>
    /// Parses the given HTML as the contents of the element, and gives a new html element, outside
    /// the tree, that holds the parsed nodes; the element itself is left as it is. The nodes are
    /// made by the element's document, or by the inert document of a template's contents; an svg
    /// element and what it holds are in the SVG namespace, and so is what a context in that
    /// namespace holds, but for the contents of foreignObject, desc and title.
    /// </summary>
    public static IElement ParseHtmlSubtree(this Element element, String html)
    {
        var document = element is IHtmlTemplateElement template ? ((Node)template.Content).Owner! : element.Owner!;
        var root = (Element)document.CreateElement("html");
        var source = new HtmlDocument();
        source.LoadHtml(html.Replace("\r\n", "\n").Replace('\r', '\n'));
        AppendNodes(document, root, source.DocumentNode, element is SvgElement && !IsHtmlInSvg(element.LocalName));
        return root;
    }

    private static void AppendNodes(Document document, Node parent, HtmlNode source, Boolean svg)
    {
        foreach (var node in source.ChildNodes)
        {
            if (node is HtmlTextNode text)
            {
                var raw = parent is HtmlElement element && HtmlSerializer.RawTextNames.Contains(element.LocalName);
                parent.AppendChild(document.CreateTextNode(raw ? text.Text : HtmlEntity.DeEntitize(text.Text)));
            }
            else if (node is HtmlCommentNode comment && GetCommentData(comment.Comment) is { } data)
            {
                parent.AppendChild(document.CreateComment(data));
            }
            else if (node.NodeType == HtmlNodeType.Element)
            {
                var inSvg = svg || node.Name.Is(TagNames.Svg);
                var child = CreateElement(document, node, inSvg);
                parent.AppendChild(child);
                var target = child is IHtmlTemplateElement template ? (Node)template.Content : child;
                AppendNodes(target.Owner!, target, node, inSvg && !IsHtmlInSvg(child.LocalName));
            }
        }
    }

    /// <summary>
    /// Creates the element through the document, so that element classes and custom elements
    /// apply, with the attributes of the source; the first of two with one name stays.
    /// </summary>
    private static Element CreateElement(Document document, HtmlNode node, Boolean svg)
    {
        var element = (Element)(svg ? document.CreateElement(NamespaceNames.SvgUri, GetSvgName(node.Name)) :
            document.CreateElement(node.Name, new ElementCreationOptions { Is = node.Attributes["is"]?.DeEntitizeValue }));

        foreach (var attribute in node.Attributes)
        {
            var name = svg ? GetSvgName(attribute.Name) : attribute.Name;

            if (!element.HasAttribute(null, name))
            {
                element.SetAttributeNode(new Attr(null, null, name, attribute.DeEntitizeValue ?? String.Empty));
            }
        }

        return element;
    }

    private static String GetSvgName(String name) => SvgNames.TryGetValue(name, out var adjusted) ? adjusted : name;

    /// <summary>
    /// The SVG elements whose contents are HTML.
    /// </summary>
    private static Boolean IsHtmlInSvg(String localName) => localName is TagNames.ForeignObject or TagNames.Desc or TagNames.Title;

    /// <summary>
    /// The text of a comment without its delimiters; null for a doctype, which a fragment drops.
    /// </summary>
    private static String? GetCommentData(String comment) =>
        comment.StartsWith("<!--", StringComparison.Ordinal) ? comment[4..^(comment.Length >= 7 && comment.EndsWith("-->", StringComparison.Ordinal) ? 3 : 0)] :
        comment.StartsWith("<!doctype", StringComparison.OrdinalIgnoreCase) ? null : comment.TrimStart('<', '!').TrimEnd('>');
}
