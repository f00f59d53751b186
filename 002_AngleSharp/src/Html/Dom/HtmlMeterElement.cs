/*
 * Reads the meter element's numeric attributes and keeps them consistent on every read. Maximum
 * never falls below Minimum, Value, Low and Optimum are clamped into that range, and High is
 * clamped from Low to Maximum. Setters store the number unchanged.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The meter element: its numbers, each clamped to the range from min to max.
/// </summary>
sealed class HtmlMeterElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlMeterElement
{
    public INodeList Labels => HtmlLabelElement.GetLabels(this);
    public Double Value { get => Math.Clamp(GetNumber("value", 0), Minimum, Maximum); set => SetNumber("value", value); }
    public Double Minimum { get => GetNumber("min", 0); set => SetNumber("min", value); }
    /// <summary>
    /// With min 10 and max 5, Maximum reads as 10.
    /// </summary>
    public Double Maximum { get => Math.Max(GetNumber("max", 1), Minimum); set => SetNumber("max", value); }
    public Double Low { get => Math.Clamp(GetNumber("low", Minimum), Minimum, Maximum); set => SetNumber("low", value); }
    /// <summary>
    /// The lower bound here is Low rather than Minimum, so low 3 with high 1 reads as 3.
    /// </summary>
    public Double High { get => Math.Clamp(GetNumber("high", Maximum), Low, Maximum); set => SetNumber("high", value); }
    /// <summary>
    /// With min 0, max 10 and no optimum, the default is the midpoint, 5.
    /// </summary>
    public Double Optimum { get => Math.Clamp(GetNumber("optimum", (Minimum + Maximum) / 2), Minimum, Maximum); set => SetNumber("optimum", value); }
}
