namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Media.Dom;
using System;
using System.IO;

/// <summary>
/// The canvas element.
/// </summary>
[DomName("HTMLCanvasElement")]
public interface IHtmlCanvasElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the width.
    /// </summary>
    [DomName("width")]
    Int32 Width { get; set; }

    /// <summary>
    /// Gets or sets the height.
    /// </summary>
    [DomName("height")]
    Int32 Height { get; set; }

    /// <summary>
    /// Returns the content as a data URL of the given type.
    /// </summary>
    [DomName("toDataURL")]
    String ToDataUrl(String? type = null);

    /// <summary>
    /// Passes the content as a stream of the given type to the callback.
    /// </summary>
    [DomName("toBlob")]
    void ToBlob(Action<Stream> callback, String? type = null);

    /// <summary>
    /// Returns the drawing context with the given id.
    /// </summary>
    [DomName("getContext")]
    IRenderingContext? GetContext(String contextId);

    /// <summary>
    /// Makes the given context the drawing context.
    /// </summary>
    [DomName("setContext")]
    void SetContext(IRenderingContext context);

    /// <summary>
    /// Checks if the context with the given id is likely supported.
    /// </summary>
    [DomName("probablySupportsContext")]
    Boolean IsSupportingContext(String contextId);
}
