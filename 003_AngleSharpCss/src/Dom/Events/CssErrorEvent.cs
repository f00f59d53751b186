namespace AngleSharp.Css.Dom.Events;

using AngleSharp.Css.Parser;
using AngleSharp.Text;
using System;

/// <summary>
/// An error that the CSS tokenizer or parser met.
/// </summary>
/// <param name="code">The error.</param>
/// <param name="position">Where it was met.</param>
public sealed class CssErrorEvent(CssParseError code, TextPosition position) : EventArgs
{
    /// <summary>Gets the error.</summary>
    public CssParseError Code => code;

    /// <summary>Gets where it was met.</summary>
    public TextPosition Position => position;
}
