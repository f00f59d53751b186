namespace AngleSharp.Css.Parser;

/// <summary>
/// The errors of the CSS tokenizer and parser; the tokenizer states name them.
/// </summary>
public enum CssParseError
{
}
