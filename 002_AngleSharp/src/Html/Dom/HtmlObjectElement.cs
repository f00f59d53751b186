/*
 * Reflects the object element's data, type, typemustmatch, usemap, width and height attributes,
 * reading data as a URL and the sizes as integers. It derives from the form control base but
 * reports itself barred, and its content document and window throw NotSupportedException.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The object element; it is barred from constraint validation, and its browsing context is a
/// stand-in.
/// </summary>
sealed partial class HtmlObjectElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlFormControlElement(owner, localName, prefix, flags), IHtmlObjectElement
{
    public String? Source { get => GetUrl("data"); set => SetString("data", value); }
    public String? Type { get => GetString("type"); set => SetString("type", value); }
    public Boolean TypeMustMatch { get => HasAttribute("typemustmatch"); set => SetBooleanAttribute("typemustmatch", value); }
    public String? UseMap { get => GetString("usemap"); set => SetString("usemap", value); }
    public Int32 DisplayWidth { get => GetInteger("width", 0, 0); set => SetInteger("width", value); }
    public Int32 DisplayHeight { get => GetInteger("height", 0, 0); set => SetInteger("height", value); }
    /// <summary>
    /// Always true, so the object is excluded from constraint validation.
    /// </summary>
    protected override Boolean IsBarred => true;
}
