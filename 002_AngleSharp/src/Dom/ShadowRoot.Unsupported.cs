// Stand-ins: this project holds no HTML parser or serializer; these members throw
// NotSupportedException.
namespace AngleSharp.Dom;

using System;

public sealed partial class ShadowRoot
{
    /// <summary>
    /// Would serialize or parse the children; always throws, as no HTML parser or serializer is
    /// available.
    /// </summary>
    public String InnerHtml
    {
        get => throw new NotSupportedException("No HTML serializer is available.");
        set => throw new NotSupportedException("No HTML parser is available.");
    }

    /// <summary>
    /// Would replace the children by the parsed HTML; always throws, as no HTML parser is
    /// available.
    /// </summary>
    public void SetHtmlUnsafe(String html) =>
        throw new NotSupportedException("No HTML parser is available.");
}
