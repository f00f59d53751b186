// Stand-ins: this project fetches and decodes no images; these members throw NotSupportedException.
namespace AngleSharp.Html.Dom;

using System;
using System.Threading.Tasks;

sealed partial class HtmlImageElement
{
    /// <summary>
    /// Each of these members throws on every access; nothing here loads or decodes the image.
    /// </summary>
    public String ActualSource => throw new NotSupportedException("No image decoder is available.");
    public Int32 OriginalWidth => throw new NotSupportedException("No image decoder is available.");
    public Int32 OriginalHeight => throw new NotSupportedException("No image decoder is available.");
    public Boolean IsCompleted => throw new NotSupportedException("No image decoder is available.");
    /// <summary>
    /// Decode throws as soon as it is called instead of returning a faulted task, so callers see
    /// the exception at the call, not on await.
    /// </summary>
    public Task Decode() => throw new NotSupportedException("No image decoder is available.");
}
