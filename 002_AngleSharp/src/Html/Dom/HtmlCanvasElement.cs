/*
 * Reflects the canvas width and height attributes as integers. The defaults are 300 and 150, used
 * when an attribute is missing, is not an integer, or is negative.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The canvas element; drawing is a stand-in.
/// </summary>
sealed partial class HtmlCanvasElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlCanvasElement
{
    /// <summary>
    /// Parsing reads leading digits after whitespace, so "40px" reads 40, while "-5" falls below
    /// the minimum of 0 and reads 300.
    /// </summary>
    public Int32 Width { get => GetInteger("width", 300, 0); set => SetInteger("width", value); }
    public Int32 Height { get => GetInteger("height", 150, 0); set => SetInteger("height", value); }
}
