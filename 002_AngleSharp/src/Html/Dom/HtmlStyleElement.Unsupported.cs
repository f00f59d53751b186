// The sheet comes from the context's IStyleSheetProvider; without one the element has none.
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

sealed partial class HtmlStyleElement
{
    public IStyleSheet? Sheet => Owner?.Context.GetServices<IStyleSheetProvider>().Select(m => m.GetSheet(this)).FirstOrDefault(m => m is not null);
    public Boolean IsDisabled { get => Sheet?.IsDisabled ?? false; set { if (Sheet is { } sheet) sheet.IsDisabled = value; } }
}
