namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A notation declared in a document type (legacy).
/// </summary>
[DomName("Notation")]
public class Notation : EventTarget
{
    /// <summary>
    /// Gets or sets the public identifier.
    /// </summary>
    [DomName("publicId")]
    public String? PublicId { get; set; }

    /// <summary>
    /// Gets or sets the system identifier.
    /// </summary>
    [DomName("systemId")]
    public String? SystemId { get; set; }
}
