namespace AngleSharp.Css.Parser.Tokens;

using System;

/// <summary>
/// The types of CSS tokens.
/// </summary>
public enum CssTokenType
{
    /// <summary>A function name with its opening parenthesis; the data is the name.</summary>
    Function,
    /// <summary>A number with a unit; the data is the number and the unit, as in "2em".</summary>
    Dimension,
    /// <summary>The end of the input.</summary>
    EndOfFile,
    /// <summary>An identifier.</summary>
    Ident,
    /// <summary>An at-keyword; the data is the name without the "@".</summary>
    AtKeyword,
    /// <summary>A hash; the data is the name without the "#".</summary>
    Hash,
    /// <summary>A string; the data is its value without quotes and escapes.</summary>
    String,
    /// <summary>A string broken by a line feed.</summary>
    BadString,
    /// <summary>An unquoted url(); the data is the address.</summary>
    Url,
    /// <summary>A url() that could not be read.</summary>
    BadUrl,
    /// <summary>A character that starts no other token.</summary>
    Delim,
    /// <summary>A number; the data is its text.</summary>
    Number,
    /// <summary>A percentage; the data is its number.</summary>
    Percentage,
    /// <summary>Whitespace.</summary>
    Whitespace,
    /// <summary>"&lt;!--".</summary>
    Cdo,
    /// <summary>"--&gt;".</summary>
    Cdc,
    /// <summary>":".</summary>
    Colon,
    /// <summary>";".</summary>
    Semicolon,
    /// <summary>",".</summary>
    Comma,
    /// <summary>"[".</summary>
    SquareBracketOpen,
    /// <summary>"]".</summary>
    SquareBracketClose,
    /// <summary>"(".</summary>
    RoundBracketOpen,
    /// <summary>")".</summary>
    RoundBracketClose,
    /// <summary>"{".</summary>
    CurlyBracketOpen,
    /// <summary>"}".</summary>
    CurlyBracketClose,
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
