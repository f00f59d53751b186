/*
 * Maps the link element's properties onto its attributes: href through GetUrl, most others as
 * plain strings, disabled as a presence flag and crossorigin through GetKeyword. The rel and sizes
 * token lists are built on first read and cached in fields, so each read returns the same list
 * object.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The link element; its sheet and import are stand-ins.
/// </summary>
sealed partial class HtmlLinkElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlLinkElement
{
    /// <summary>
    /// Lazily created, so the list object is shared by every reader of RelationList.
    /// </summary>
    private TokenList? _relList;
    private TokenList? _sizes;

    public Boolean IsDisabled { get => HasAttribute("disabled"); set => SetBooleanAttribute("disabled", value); }
    public String? Href { get => GetUrl("href"); set => SetString("href", value); }
    public String? Relation { get => GetString("rel"); set => SetString("rel", value); }
    public String? ReverseRelation { get => GetString("rev"); set => SetString("rev", value); }
    public ITokenList RelationList => _relList ??= new TokenList(this, "rel");
    public String? Media { get => GetString("media"); set => SetString("media", value); }
    public String? TargetLanguage { get => GetString("hreflang"); set => SetString("hreflang", value); }
    public String? Type { get => GetString("type"); set => SetString("type", value); }
    public ISettableTokenList Sizes => _sizes ??= new TokenList(this, "sizes");
    public String? Integrity { get => GetString("integrity"); set => SetString("integrity", value); }
    /// <summary>
    /// Returns null when crossorigin is absent, without consulting GetKeyword. The setter writes
    /// any string unchecked.
    /// </summary>
    public String? CrossOrigin { get => HasAttribute("crossorigin") ? GetKeyword("crossorigin", "", "anonymous", "anonymous", "use-credentials") : null; set => SetString("crossorigin", value); }
    public String? NumberUsedOnce { get => GetString("nonce"); set => SetString("nonce", value); }
}
