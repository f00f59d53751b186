namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// A set of tokens, such as the classes of an element.
/// </summary>
[DomName("DOMTokenList")]
public interface ITokenList
{
    /// <summary>
    /// Checks whether the given token is in the set.
    /// </summary>
    /// <param name="token">The token to look for.</param>
    /// <returns>True, if the token is in the set.</returns>
    [DomName("contains")]
    Boolean Contains(String token);
}
