// Stand-ins: this project loads no documents into nested browsing contexts; these members throw
// NotSupportedException.
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

sealed partial class HtmlObjectElement
{
    public IDocument? ContentDocument => throw new NotSupportedException("No nested browsing context is available.");
    public IWindow? ContentWindow => throw new NotSupportedException("No nested browsing context is available.");
}
