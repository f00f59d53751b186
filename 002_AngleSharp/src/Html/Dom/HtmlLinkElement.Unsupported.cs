// Stand-ins: this project loads no imported documents; import throws NotSupportedException. The
// sheet comes from the context's IStyleSheetProvider; without one the element has none.
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

sealed partial class HtmlLinkElement
{
    public IStyleSheet? Sheet => Owner?.Context.GetServices<IStyleSheetProvider>().Select(m => m.GetSheet(this)).FirstOrDefault(m => m is not null);
    public IDocument? Import => throw new NotSupportedException("No imported documents are loaded.");
}
