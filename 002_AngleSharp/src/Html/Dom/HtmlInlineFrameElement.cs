/*
 * Maps the iframe element's properties onto its attributes: src through GetUrl, srcdoc and name as
 * plain strings, and four presence flags. The sizes are read as integers, and the referrer policy
 * is checked against the image element's keyword list. The sandbox tokens are held in a single
 * list object created on first read.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The iframe element; its browsing context is a stand-in.
/// </summary>
sealed partial class HtmlInlineFrameElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlInlineFrameElement
{
    /// <summary>
    /// Created lazily and then reused, so every read of Sandbox returns the same object over the
    /// sandbox attribute.
    /// </summary>
    private TokenList? _sandbox;

    public String? Source { get => GetUrl("src"); set => SetString("src", value); }
    public String? ContentHtml { get => GetString("srcdoc"); set => SetString("srcdoc", value); }
    public String? Name { get => GetString("name"); set => SetString("name", value); }
    public ISettableTokenList Sandbox => _sandbox ??= new TokenList(this, "sandbox");
    public Boolean IsSeamless { get => HasAttribute("seamless"); set => SetBooleanAttribute("seamless", value); }
    public Boolean IsFullscreenAllowed { get => HasAttribute("allowfullscreen"); set => SetBooleanAttribute("allowfullscreen", value); }
    public Boolean IsPaymentRequestAllowed { get => HasAttribute("allowpaymentrequest"); set => SetBooleanAttribute("allowpaymentrequest", value); }
    /// <summary>
    /// Reads through the same keyword list as the img element. The setter writes any string without
    /// checking it.
    /// </summary>
    public String? ReferrerPolicy { get => GetKeyword("referrerpolicy", "", "", HtmlImageElement.ReferrerPolicies); set => SetString("referrerpolicy", value); }
    public Int32 DisplayWidth { get => GetInteger("width", 0, 0); set => SetInteger("width", value); }
    public Int32 DisplayHeight { get => GetInteger("height", 0, 0); set => SetInteger("height", value); }
}
