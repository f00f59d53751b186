namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The meter element.
/// </summary>
[DomName("HTMLMeterElement")]
public interface IHtmlMeterElement : IHtmlElement
{
    /// <summary>
    /// Gets the labels.
    /// </summary>
    [DomName("labels")]
    INodeList Labels { get; }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    [DomName("value")]
    Double Value { get; set; }

    /// <summary>
    /// Gets or sets the minimum.
    /// </summary>
    [DomName("min")]
    Double Minimum { get; set; }

    /// <summary>
    /// Gets or sets the maximum.
    /// </summary>
    [DomName("max")]
    Double Maximum { get; set; }

    /// <summary>
    /// Gets or sets the low.
    /// </summary>
    [DomName("low")]
    Double Low { get; set; }

    /// <summary>
    /// Gets or sets the high.
    /// </summary>
    [DomName("high")]
    Double High { get; set; }

    /// <summary>
    /// Gets or sets the optimum.
    /// </summary>
    [DomName("optimum")]
    Double Optimum { get; set; }
}
