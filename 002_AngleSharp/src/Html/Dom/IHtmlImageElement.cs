namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;
using System.Threading.Tasks;

/// <summary>
/// The img element.
/// </summary>
[DomName("HTMLImageElement")]
public interface IHtmlImageElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the alternative text.
    /// </summary>
    [DomName("alt")]
    String? AlternativeText { get; set; }

    /// <summary>
    /// Gets the address of the current resource.
    /// </summary>
    [DomName("currentSrc")]
    String ActualSource { get; }

    /// <summary>
    /// Gets or sets the address of the resource.
    /// </summary>
    [DomName("src")]
    String? Source { get; set; }

    /// <summary>
    /// Gets or sets the set of image sources.
    /// </summary>
    [DomName("srcset")]
    String? SourceSet { get; set; }

    /// <summary>
    /// Gets or sets the sizes.
    /// </summary>
    [DomName("sizes")]
    String? Sizes { get; set; }

    /// <summary>
    /// Gets or sets the CORS setting.
    /// </summary>
    [DomName("crossOrigin")]
    String? CrossOrigin { get; set; }

    /// <summary>
    /// Gets or sets the name of the image map.
    /// </summary>
    [DomName("useMap")]
    String? UseMap { get; set; }

    /// <summary>
    /// Gets or sets the server-side image map flag.
    /// </summary>
    [DomName("isMap")]
    Boolean IsMap { get; set; }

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
    /// Gets the intrinsic width.
    /// </summary>
    [DomName("naturalWidth")]
    Int32 OriginalWidth { get; }

    /// <summary>
    /// Gets the intrinsic height.
    /// </summary>
    [DomName("naturalHeight")]
    Int32 OriginalHeight { get; }

    /// <summary>
    /// Gets the complete flag.
    /// </summary>
    [DomName("complete")]
    Boolean IsCompleted { get; }

    /// <summary>
    /// Returns a task that completes once the image is decoded.
    /// </summary>
    [DomName("decode")]
    Task Decode();

    /// <summary>
    /// Gets the decoding hint.
    /// </summary>
    [DomName("decoding")]
    [DomAccessor(Accessors.Getter)]
    String GetDecoding();

    /// <summary>
    /// Sets the decoding hint.
    /// </summary>
    [DomName("decoding")]
    [DomAccessor(Accessors.Setter)]
    void SetDecoding(String value);

    /// <summary>
    /// Gets the loading hint.
    /// </summary>
    [DomName("loading")]
    [DomAccessor(Accessors.Getter)]
    String GetLoading();

    /// <summary>
    /// Sets the loading hint.
    /// </summary>
    [DomName("loading")]
    [DomAccessor(Accessors.Setter)]
    void SetLoading(String value);

    /// <summary>
    /// Gets the referrer policy.
    /// </summary>
    [DomName("referrerPolicy")]
    [DomAccessor(Accessors.Getter)]
    String GetReferrerPolicy();

    /// <summary>
    /// Sets the referrer policy.
    /// </summary>
    [DomName("referrerPolicy")]
    [DomAccessor(Accessors.Setter)]
    void SetReferrerPolicy(String value);
}
