namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The progress element: its value from 0 to max, and its position, -1 while indeterminate.
/// </summary>
sealed class HtmlProgressElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlProgressElement
{
    public INodeList Labels => HtmlLabelElement.GetLabels(this);
    public Double Value { get => Math.Clamp(GetNumber("value", 0), 0, Maximum); set => SetNumber("value", value); }
    public Double Maximum { get => GetNumber("max", 1) is > 0 and var max ? max : 1; set => SetNumber("max", value); }
    public Double Position => HasAttribute("value") ? Value / Maximum : -1;
}
