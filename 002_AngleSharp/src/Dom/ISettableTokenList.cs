namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A token list whose whole value can be set.
/// </summary>
[DomName("DOMSettableTokenList")]
public interface ISettableTokenList : ITokenList
{
    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    [DomName("value")]
    String Value { get; set; }
}
