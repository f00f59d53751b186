namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A processing instruction node.
/// </summary>
[DomName("ProcessingInstruction")]
public interface IProcessingInstruction : ICharacterData
{
    /// <summary>
    /// Gets the target.
    /// </summary>
    [DomName("target")]
    String Target { get; }
}
