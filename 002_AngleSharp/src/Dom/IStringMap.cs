namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The custom data attributes of an element by name.
/// </summary>
[DomName("DOMStringMap")]
public interface IStringMap
{
    /// <summary>
    /// Gets or sets the data value with the given name.
    /// </summary>
    String? this[String name] { get; set; }
}
