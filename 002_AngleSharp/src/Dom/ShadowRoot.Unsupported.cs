// Stand-ins: this project holds no CSS style sheets; these members throw NotSupportedException.
namespace AngleSharp.Dom;

using System;

public sealed partial class ShadowRoot
{
    /// <summary>
    /// Would return the style sheets of the shadow tree; always throws, as no style sheets are
    /// parsed.
    /// </summary>
    public IStyleSheetList StyleSheets =>
        throw new NotSupportedException("No CSS style sheets are available.");
}
