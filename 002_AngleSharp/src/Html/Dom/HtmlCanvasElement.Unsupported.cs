// Stand-ins: this project holds no renderer to draw on a canvas; these members throw
// NotSupportedException.
namespace AngleSharp.Html.Dom;

using AngleSharp.Media.Dom;
using System;
using System.IO;

sealed partial class HtmlCanvasElement
{
    /// <summary>
    /// No data URL is produced for any type, including the default one.
    /// </summary>
    public String ToDataUrl(String? type = null) => throw new NotSupportedException("No canvas renderer is available.");
    /// <summary>
    /// The callback is never called, because the method throws before it could be.
    /// </summary>
    public void ToBlob(Action<Stream> callback, String? type = null) => throw new NotSupportedException("No canvas renderer is available.");
    /// <summary>
    /// The method never returns null; every context id throws.
    /// </summary>
    public IRenderingContext? GetContext(String contextId) => throw new NotSupportedException("No canvas renderer is available.");
    public void SetContext(IRenderingContext context) => throw new NotSupportedException("No canvas renderer is available.");
    /// <summary>
    /// This throws instead of returning false, so a caller probing for support must catch the
    /// exception.
    /// </summary>
    public Boolean IsSupportingContext(String contextId) => throw new NotSupportedException("No canvas renderer is available.");
}
