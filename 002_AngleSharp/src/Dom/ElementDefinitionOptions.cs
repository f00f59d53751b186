namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// Options for the definition of a custom element.
/// </summary>
[DomName("ElementDefinitionOptions")]
public sealed class ElementDefinitionOptions
{
    /// <summary>
    /// Gets or sets the name of the built-in element that a customized built-in extends.
    /// </summary>
    [DomName("extends")]
    public String? Extends { get; set; }
}
