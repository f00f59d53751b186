/*
 * Models the keygen form control: a fixed type of keygen and string properties over the keytype
 * and challenge attributes. It always reports itself barred.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The keygen element; it is barred from constraint validation.
/// </summary>
sealed class HtmlKeygenElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlFormControlElement(owner, localName, prefix, flags), IHtmlKeygenElement
{
    public String Type => "keygen";
    public String? KeyEncryption { get => GetString("keytype"); set => SetString("keytype", value); }
    public String? Challenge { get => GetString("challenge"); set => SetString("challenge", value); }
    protected override Boolean IsBarred => true;
}
