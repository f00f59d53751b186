namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The audio element.
/// </summary>
sealed class HtmlAudioElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlMediaElement(owner, localName, prefix, flags), IHtmlAudioElement;
