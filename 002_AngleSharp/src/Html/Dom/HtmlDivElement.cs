namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The div element.
/// </summary>
sealed class HtmlDivElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlDivElement;
