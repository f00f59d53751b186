namespace AngleSharp.Css.Parser.Tokens;

using System;

/// <summary>
/// The types of CSS tokens.
/// </summary>
public enum CssTokenType
{
    /// <summary>A function name with its opening parenthesis.</summary>
    Function,
    /// <summary>A number with a unit.</summary>
    Dimension,
    /// <summary>The end of the input.</summary>
    EndOfFile,
}

/// <summary>
/// A token of the CSS tokenizer.
/// </summary>
/// <param name="type">The type of the token.</param>
/// <param name="data">The text of the token.</param>
public class CssToken(CssTokenType type, String data)
{
    /// <summary>Gets the type.</summary>
    public CssTokenType Type => type;

    /// <summary>Gets the text.</summary>
    public String Data => data;
}
