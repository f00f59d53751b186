// Stand-ins: this project parses no style sheets and loads no imported documents; these members
// throw NotSupportedException.
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

sealed partial class HtmlLinkElement
{
    public IStyleSheet? Sheet => throw new NotSupportedException("No style sheets are available.");
    public IDocument? Import => throw new NotSupportedException("No imported documents are loaded.");
}
