namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The error codes of DOM exceptions.
/// </summary>
public enum DomError
{
    /// <summary>
    /// A string contains characters that are not allowed.
    /// </summary>
    [DomName("INVALID_CHARACTER_ERR")]
    InvalidCharacter = 5,
    /// <summary>
    /// The object is not where it was looked for.
    /// </summary>
    [DomName("NOT_FOUND_ERR")]
    NotFound = 8,
    /// <summary>
    /// The operation is not supported.
    /// </summary>
    [DomName("NOT_SUPPORTED_ERR")]
    NotSupported = 9,
    /// <summary>
    /// A string does not match the expected pattern.
    /// </summary>
    [DomName("SYNTAX_ERR")]
    Syntax = 12,
}
