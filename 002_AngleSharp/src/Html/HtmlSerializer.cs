/*
 * Turns a node tree back into HTML text. Serialize writes the node itself with its descendants,
 * and SerializeChildren writes only what the node holds; both fill one StringBuilder through
 * AppendNode, which recurses through AppendChildren for each element. Tag and attribute names are
 * chosen by namespace, text is escaped unless its parent is a raw text element, and void HTML
 * elements get neither contents nor an end tag. RawTextNames is also read by the subtree parser,
 * which keeps such text undecoded.
 */
namespace AngleSharp.Html;

using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The HTML fragment serialization of the HTML standard.
/// </summary>
static class HtmlSerializer
{
    /// <summary>
    /// The HTML elements whose text is written as it is.
    /// </summary>
    internal static readonly HashSet<String> RawTextNames = new(StringComparer.Ordinal)
    {
        "style", "script", "xmp", "iframe", "noembed", "noframes", "plaintext",
    };

    /// <summary>
    /// The HTML elements that have no end tag and no contents.
    /// </summary>
    private static readonly HashSet<String> VoidNames = new(StringComparer.Ordinal)
    {
        "area", "base", "basefont", "bgsound", "br", "col", "embed", "frame", "hr", "img", "input",
        "keygen", "link", "meta", "param", "source", "track", "wbr",
    };

    /// <summary>
    /// Serializes the children of the node; those of a template are the ones of its content.
    /// </summary>
    public static String SerializeChildren(Node node)
    {
        var builder = new StringBuilder();
        AppendChildren(builder, node);
        return builder.ToString();
    }

    /// <summary>
    /// Serializes the node with its descendants.
    /// </summary>
    public static String Serialize(Node node)
    {
        var builder = new StringBuilder();
        AppendNode(builder, node);
        return builder.ToString();
    }

    private static void AppendChildren(StringBuilder builder, Node node)
    {
        // A template's own child list is skipped and its content fragment supplies the nodes, so
        // serializing a template writes what the parser put into its content.
        foreach (var child in (node is IHtmlTemplateElement template ? (Node)template.Content : node).ChildNodes)
        {
            AppendNode(builder, child);
        }
    }

    private static void AppendNode(StringBuilder builder, Node node)
    {
        switch (node)
        {
            case Element element:
                // HTML and SVG elements are written by local name; elements of any other namespace
                // use TagName.
                var name = element.NamespaceUri is NamespaceNames.HtmlUri or NamespaceNames.SvgUri ? element.LocalName : element.TagName;
                builder.Append('<').Append(name);

                foreach (var attr in element.AttributeList)
                {
                    // Each value sits in double quotes, so Escape gets attribute true to turn a
                    // quote into &quot;.
                    builder.Append(' ').Append(GetAttributeName(attr)).Append("=\"").Append(Escape(attr.Value, true)).Append('"');
                }

                builder.Append('>');

                // Only HTML elements are checked against VoidNames: an HTML br gives just <br>,
                // while a br element in another namespace still gets its children and </br>.
                if (element is not HtmlElement || !VoidNames.Contains(element.LocalName))
                {
                    AppendChildren(builder, element);
                    builder.Append("</").Append(name).Append('>');
                }

                break;
            case TextNode text:
                // Text directly under an HTML raw text element such as script is written
                // unescaped, so a<b stays a<b; anywhere else it becomes a&lt;b.
                var raw = text.Parent is HtmlElement parent && RawTextNames.Contains(parent.LocalName);
                builder.Append(raw ? text.Data : Escape(text.Data, false));
                break;
            case Comment comment:
                // Comment and instruction data are appended without escaping.
                builder.Append("<!--").Append(comment.Data).Append("-->");
                break;
            case ProcessingInstruction instruction:
                builder.Append("<?").Append(instruction.Target).Append(' ').Append(instruction.Data).Append('>');
                break;
            case DocumentType doctype:
                builder.Append("<!DOCTYPE ").Append(doctype.Name).Append('>');
                break;
        }
    }

    /// <summary>
    /// Namespaced attributes get their namespace's prefix: an XMLNS attribute named xmlns stays
    /// xmlns, and one named svg becomes xmlns:svg; other namespaces fall back to the attribute's
    /// Name.
    /// </summary>
    private static String GetAttributeName(Attr attr) => attr.NamespaceUri switch
    {
        null => attr.LocalName,
        NamespaceNames.XmlUri => "xml:" + attr.LocalName,
        NamespaceNames.XmlNsUri => attr.LocalName == "xmlns" ? "xmlns" : "xmlns:" + attr.LocalName,
        "http://www.w3.org/1999/xlink" => "xlink:" + attr.LocalName,
        _ => attr.Name,
    };

    /// <summary>
    /// Escapes &amp;, the no-break space, &lt; and &gt;, and in an attribute value the quote.
    /// </summary>
    private static String Escape(String value, Boolean attribute)
    {
        // The capacity is the input length, a lower bound, since each replacement only lengthens
        // the text.
        var builder = new StringBuilder(value.Length);

        foreach (var c in value)
        {
            builder.Append(c switch
            {
                '&' => "&amp;",
                '\u00A0' => "&nbsp;",
                '<' => "&lt;",
                '>' => "&gt;",
                '"' when attribute => "&quot;",
                _ => c.ToString(),
            });
        }

        return builder.ToString();
    }
}
