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

    /// <summary>
    /// Gets the number of entries.
    /// </summary>
    [DomName("length")]
    Int32 Length { get; }

    /// <summary>
    /// Gets the token at the given index.
    /// </summary>
    [DomName("item")]
    String? this[Int32 index] { get; }

    /// <summary>
    /// Adds the tokens.
    /// </summary>
    [DomName("add")]
    void Add(params String[] tokens);

    /// <summary>
    /// Removes the tokens.
    /// </summary>
    [DomName("remove")]
    void Remove(params String[] tokens);

    /// <summary>
    /// Replaces the token and returns if it was there.
    /// </summary>
    [DomName("replace")]
    Boolean ReplaceToken(String token, String newToken);

    /// <summary>
    /// Gets the tokens as one string.
    /// </summary>
    [DomName("value")]
    [DomAccessor(Accessors.Getter)]
    String GetValue();

    /// <summary>
    /// Sets the tokens from one string.
    /// </summary>
    [DomName("value")]
    [DomAccessor(Accessors.Setter)]
    void SetValue(String value);

    /// <summary>
    /// Toggles the token and returns if it is now there.
    /// </summary>
    [DomName("toggle")]
    Boolean ToggleToken(String token, Boolean? force = null);

}
