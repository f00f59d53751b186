namespace AngleSharp.Text;

using System;

/// <summary>
/// A cursor over a string, as the CSS value parsers read it.
/// </summary>
public sealed class StringSource
{
    private readonly String _content;
    private Int32 _index;

    /// <summary>
    /// Creates a cursor at the start of the string.
    /// </summary>
    /// <param name="content">The text to read.</param>
    public StringSource(String content)
    {
        _content = content ?? String.Empty;
    }

    /// <summary>
    /// Gets the whole text.
    /// </summary>
    public String Content => _content;

    /// <summary>
    /// Gets the position of the current character.
    /// </summary>
    public Int32 Index => _index;

    /// <summary>
    /// Gets whether the whole text has been read.
    /// </summary>
    public Boolean IsDone => _index >= _content.Length;

    /// <summary>
    /// Gets the current character, or the end marker at the end.
    /// </summary>
    public Char Current => Peek(0);

    /// <summary>
    /// Gets the character at the given distance from the current one, or the end marker.
    /// </summary>
    /// <param name="offset">The distance, 0 for the current character.</param>
    public Char Peek(Int32 offset) => _index + offset < _content.Length ? _content[_index + offset] : Symbols.EndOfFile;

    /// <summary>
    /// Moves to the next character and returns it.
    /// </summary>
    public Char Next() => BackTo(_index + 1);

    /// <summary>
    /// Moves to the given position and returns the character there.
    /// </summary>
    /// <param name="index">The position to move to.</param>
    public Char BackTo(Int32 index)
    {
        _index = Math.Min(Math.Max(index, 0), _content.Length);
        return Current;
    }
}

/// <summary>
/// Characters with a meaning to the readers of text.
/// </summary>
public static class Symbols
{
    /// <summary>
    /// The marker a reader returns past the end of its text.
    /// </summary>
    public const Char EndOfFile = '\uFFFF';
}
