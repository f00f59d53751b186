/*
 * Reflects the style element's media, type and scoped attributes and reaches its style sheet
 * through the IStyleSheetProvider services of the document's context.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

/// <summary>
/// The style element; its sheet comes from the context's IStyleSheetProvider, without one it has none.
/// </summary>
sealed class HtmlStyleElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlStyleElement
{
    public String? Media { get => GetString("media"); set => SetString("media", value); }
    public String? Type { get => GetString("type"); set => SetString("type", value); }
    public Boolean IsScoped { get => HasAttribute("scoped"); set => SetBooleanAttribute("scoped", value); }
    /// <summary>
    /// Each read asks the providers in order and takes the first sheet that is not null; without an
    /// owner document the result is null.
    /// </summary>
    public IStyleSheet? Sheet => Owner?.Context.GetServices<IStyleSheetProvider>().Select(m => m.GetSheet(this)).FirstOrDefault(m => m is not null);
    /// <summary>
    /// Without a sheet this reads false and setting does nothing.
    /// </summary>
    public Boolean IsDisabled { get => Sheet?.IsDisabled ?? false; set { if (Sheet is { } sheet) sheet.IsDisabled = value; } }
}
