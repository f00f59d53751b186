namespace AngleSharp.Text;

using System;

/// <summary>
/// The text a tokenizer reads, with its read position.
/// </summary>
/// <param name="source">The text.</param>
public sealed class TextSource(String source)
{
    /// <summary>Gets the text.</summary>
    public String Text => source;

    /// <summary>Gets or sets the read position.</summary>
    public Int32 Index { get; set; }
}

/// <summary>
/// A position in a text: line and column from 1, and the offset from 0.
/// </summary>
/// <param name="Line">The line.</param>
/// <param name="Column">The column.</param>
/// <param name="Position">The offset.</param>
public readonly record struct TextPosition(Int32 Line, Int32 Column, Int32 Position);

/// <summary>
/// The base of the tokenizers: it holds the source and knows the current position.
/// </summary>
/// <param name="source">The text to read.</param>
public abstract class BaseTokenizer(TextSource source)
{
    /// <summary>Gets the source.</summary>
    protected TextSource Source => source;

    /// <summary>
    /// Gets the line, column and offset of the read position.
    /// </summary>
    public TextPosition GetCurrentPosition()
    {
        var text = source.Text;
        var index = Math.Min(source.Index, text.Length);
        var lineStart = index == 0 ? -1 : text.LastIndexOf('\n', index - 1);
        var line = 1;

        for (var i = 0; i < index; i++)
        {
            line += text[i] == '\n' ? 1 : 0;
        }

        return new TextPosition(line, index - lineStart, index);
    }
}
