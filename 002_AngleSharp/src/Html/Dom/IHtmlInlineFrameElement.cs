namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The iframe element.
/// </summary>
[DomName("HTMLIFrameElement")]
public interface IHtmlInlineFrameElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the address of the resource.
    /// </summary>
    [DomName("src")]
    String? Source { get; set; }

    /// <summary>
    /// Gets or sets the HTML content of the frame.
    /// </summary>
    [DomName("srcdoc")]
    String? ContentHtml { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [DomName("name")]
    String? Name { get; set; }

    /// <summary>
    /// Gets the sandbox.
    /// </summary>
    [DomName("sandbox")]
    [DomSameObject]
    ISettableTokenList Sandbox { get; }

    /// <summary>
    /// Gets or sets the seamless flag.
    /// </summary>
    [DomName("seamless")]
    Boolean IsSeamless { get; set; }

    /// <summary>
    /// Gets or sets the allow fullscreen flag.
    /// </summary>
    [DomName("allowFullscreen")]
    Boolean IsFullscreenAllowed { get; set; }

    /// <summary>
    /// Gets or sets the allow payment request flag.
    /// </summary>
    [DomName("allowPaymentRequest")]
    Boolean IsPaymentRequestAllowed { get; set; }

    /// <summary>
    /// Gets or sets the referrer policy.
    /// </summary>
    [DomName("referrerPolicy")]
    String? ReferrerPolicy { get; set; }

    /// <summary>
    /// Gets or sets the width.
    /// </summary>
    [DomName("width")]
    Int32 DisplayWidth { get; set; }

    /// <summary>
    /// Gets or sets the height.
    /// </summary>
    [DomName("height")]
    Int32 DisplayHeight { get; set; }

    /// <summary>
    /// Gets the content document.
    /// </summary>
    [DomName("contentDocument")]
    IDocument? ContentDocument { get; }

    /// <summary>
    /// Gets the content window.
    /// </summary>
    [DomName("contentWindow")]
    IWindow? ContentWindow { get; }
}
