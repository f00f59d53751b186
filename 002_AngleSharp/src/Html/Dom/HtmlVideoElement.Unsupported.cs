// Stand-ins: this project holds no media engine to decode the size of a video; these members throw
// NotSupportedException.
namespace AngleSharp.Html.Dom;

using System;

sealed partial class HtmlVideoElement
{
    public Int32 OriginalWidth => throw new NotSupportedException("No media engine is available.");
    public Int32 OriginalHeight => throw new NotSupportedException("No media engine is available.");
}
