/*
 * Reflects the script element's src, async, defer, type, charset, crossorigin and integrity
 * attributes and its inline text. The src attribute is read as a URL, and the flags by whether
 * their attributes are present.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

/// <summary>
/// The script element; no script runs here.
/// </summary>
sealed class HtmlScriptElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlScriptElement
{
    public String? Source { get => GetUrl("src"); set => SetString("src", value); }
    public Boolean IsAsync { get => HasAttribute("async"); set => SetBooleanAttribute("async", value); }
    public Boolean IsDeferred { get => HasAttribute("defer"); set => SetBooleanAttribute("defer", value); }
    public String? Type { get => GetString("type"); set => SetString("type", value); }
    public String? CharacterSet { get => GetString("charset"); set => SetString("charset", value); }
    /// <summary>
    /// Null when the attribute is absent; otherwise the value is matched as a keyword by
    /// GetKeyword, which is given anonymous and use-credentials.
    /// </summary>
    public String? CrossOrigin { get => HasAttribute("crossorigin") ? GetKeyword("crossorigin", "", "anonymous", "anonymous", "use-credentials") : null; set => SetString("crossorigin", value); }
    /// <summary>
    /// Only direct text children count, so text inside nested elements is left out; setting
    /// replaces all content through TextContent.
    /// </summary>
    public String? Text { get => String.Concat(ChildNodes.OfType<TextNode>().Select(m => m.Data)); set => TextContent = value; }
    public String? Integrity { get => GetString("integrity"); set => SetString("integrity", value); }
}
