/*
 * Represents the img element by mapping its properties onto its attributes: text attributes
 * directly, src through GetUrl, ismap as a presence flag, the sizes as integers and the enumerated
 * attributes through GetKeyword. Decoding, loading and referrer policy are exposed as getter and
 * setter method pairs. Each of those setters writes the raw value without checking it against the
 * allowed keywords.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The img element; the members that need the decoded image are stand-ins.
/// </summary>
sealed partial class HtmlImageElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlImageElement
{
    /// <summary>
    /// Shared with HtmlInlineFrameElement's ReferrerPolicy, so editing this list changes what both
    /// elements accept.
    /// </summary>
    internal static readonly String[] ReferrerPolicies =
    [
        "", "no-referrer", "no-referrer-when-downgrade", "same-origin", "origin", "strict-origin", "origin-when-cross-origin", "strict-origin-when-cross-origin", "unsafe-url",
    ];

    public String? AlternativeText { get => GetString("alt"); set => SetString("alt", value); }
    public String? Source { get => GetUrl("src"); set => SetString("src", value); }
    public String? SourceSet { get => GetString("srcset"); set => SetString("srcset", value); }
    public String? Sizes { get => GetString("sizes"); set => SetString("sizes", value); }
    /// <summary>
    /// When crossorigin is absent the getter returns null without consulting GetKeyword, so a
    /// missing attribute is told apart from any present value.
    /// </summary>
    public String? CrossOrigin { get => HasAttribute("crossorigin") ? GetKeyword("crossorigin", "", "anonymous", "anonymous", "use-credentials") : null; set => SetString("crossorigin", value); }
    public String? UseMap { get => GetString("usemap"); set => SetString("usemap", value); }
    /// <summary>
    /// The element counts as a map while the attribute is present, whatever its text. Setting false
    /// removes it through SetBooleanAttribute.
    /// </summary>
    public Boolean IsMap { get => HasAttribute("ismap"); set => SetBooleanAttribute("ismap", value); }
    public Int32 DisplayWidth { get => GetInteger("width", 0, 0); set => SetInteger("width", value); }
    public Int32 DisplayHeight { get => GetInteger("height", 0, 0); set => SetInteger("height", value); }
    public String GetDecoding() => GetKeyword("decoding", "auto", "auto", "sync", "async", "auto");
    public void SetDecoding(String value) => SetAttribute("decoding", value);
    public String GetLoading() => GetKeyword("loading", "eager", "eager", "eager", "lazy");
    public void SetLoading(String value) => SetAttribute("loading", value);
    public String GetReferrerPolicy() => GetKeyword("referrerpolicy", "", "", ReferrerPolicies);
    public void SetReferrerPolicy(String value) => SetAttribute("referrerpolicy", value);
}
