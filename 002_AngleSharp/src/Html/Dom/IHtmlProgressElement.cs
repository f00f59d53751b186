namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The progress element.
/// </summary>
[DomName("HTMLProgressElement")]
public interface IHtmlProgressElement : IHtmlElement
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
    /// Gets or sets the maximum.
    /// </summary>
    [DomName("max")]
    Double Maximum { get; set; }

    /// <summary>
    /// Gets the position.
    /// </summary>
    [DomName("position")]
    Double Position { get; }
}
