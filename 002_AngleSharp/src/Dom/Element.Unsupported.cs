// Stand-ins: this project holds no HTML parser or serializer; these members throw
// NotSupportedException.
namespace AngleSharp.Dom;

using System;

public abstract partial class Element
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
    /// Would serialize or parse the element; always throws, as no HTML parser or serializer is
    /// available.
    /// </summary>
    public String OuterHtml
    {
        get => throw new NotSupportedException("No HTML serializer is available.");
        set => throw new NotSupportedException("No HTML parser is available.");
    }

    /// <summary>
    /// Would parse the HTML and insert it at the position; always throws, as no HTML parser is
    /// available.
    /// </summary>
    public void Insert(AdjacentPosition position, String html) =>
        throw new NotSupportedException("No HTML parser is available.");

    /// <summary>
    /// Would replace the children by the parsed HTML; always throws, as no HTML parser is
    /// available.
    /// </summary>
    public void SetHtmlUnsafe(String html) =>
        throw new NotSupportedException("No HTML parser is available.");
}
