namespace AngleSharp.Css.Parser;

/// <summary>
/// The errors of the CSS tokenizer and parser; the tokenizer states name them.
/// </summary>
public enum CssParseError
{
    /// <summary>The input ended inside a string, a comment, a url() or an escape.</summary>
    EOF,
    /// <summary>A line feed ended a string.</summary>
    LineBreakUnexpected,
    /// <summary>A character that is not allowed where it stands, such as a quote in url() or a lone backslash.</summary>
    InvalidCharacter,
    /// <summary>A rule that does not parse, such as an invalid selector or an unknown at-rule; it is dropped.</summary>
    InvalidRule,
}
