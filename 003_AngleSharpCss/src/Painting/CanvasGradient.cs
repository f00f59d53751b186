namespace AngleSharp.Css.Painting;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A gradient that a paint rendering context creates, with its colour stops.
/// </summary>
[DomName("CanvasGradient")]
public sealed class CanvasGradient
{
    private readonly List<KeyValuePair<Double, String>> _stops = new();

    /// <summary>
    /// Creates a gradient of the given kind.
    /// </summary>
    /// <param name="kind">The kind of the gradient.</param>
    /// <param name="arguments">The coordinates it was created with.</param>
    public CanvasGradient(CanvasGradientKind kind, Double[] arguments)
    {
        Kind = kind;
        Arguments = arguments;
    }

    /// <summary>
    /// Gets the kind of the gradient.
    /// </summary>
    public CanvasGradientKind Kind { get; }

    /// <summary>
    /// Gets the coordinates the gradient was created with.
    /// </summary>
    public IReadOnlyList<Double> Arguments { get; }

    /// <summary>
    /// Gets the colour stops sorted by offset, with serialized colours.
    /// </summary>
    public IReadOnlyList<KeyValuePair<Double, String>> Stops => _stops;

    /// <summary>
    /// Adds a colour stop.
    /// </summary>
    /// <param name="offset">The offset between 0 and 1.</param>
    /// <param name="color">The CSS colour.</param>
    /// <exception cref="DomException">IndexSizeError for an offset outside 0 to 1, SyntaxError for a colour that does not parse.</exception>
    [DomName("addColorStop")]
    public void AddColorStop(Double offset, String color)
    {
        if (!(offset >= 0 && offset <= 1))
        {
            throw new DomException(DomError.IndexSize);
        }

        // The stops stay sorted by offset, a stop of an equal offset after the ones already there.
        var index = _stops.FindIndex(m => m.Key > offset);
        _stops.Insert(index < 0 ? _stops.Count : index, new(offset, CanvasColor.Normalize(color) ?? throw new DomException(DomError.Syntax)));
    }

    /// <inheritdoc />
    public override String ToString() =>
        $"CanvasGradient({Kind.ToString().ToLowerInvariant()}, [{String.Join(", ", _stops.Select(m => FormatValue.CssStringify(m.Key) + " " + m.Value))}])";
}
