namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The style element; its sheet is a stand-in.
/// </summary>
sealed partial class HtmlStyleElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlStyleElement
{
    public String? Media { get => GetString("media"); set => SetString("media", value); }
    public String? Type { get => GetString("type"); set => SetString("type", value); }
    public Boolean IsScoped { get => HasAttribute("scoped"); set => SetBooleanAttribute("scoped", value); }
}
