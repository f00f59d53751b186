/*
 * Adapts a callback into a paint definition. Paint passes its four arguments unchanged to the
 * stored callback. The input lists and context options are plain settable properties; they default
 * to empty lists and a new settings object whose Alpha is true.
 */
namespace AngleSharp.Css.Painting;

using AngleSharp.Css.Dom;
using AngleSharp.Css.TypedOm;
using System;
using System.Collections.Generic;

/// <summary>
/// Delegate based paint definition.
/// </summary>
public sealed class PaintDefinition : IPaintDefinition
{
    #region Fields

    private readonly PaintCallback _paint;

    #endregion

    #region ctor

    /// <summary>
    /// Creates a delegate based paint definition.
    /// </summary>
    /// <param name="paint">The paint callback.</param>
    public PaintDefinition(PaintCallback paint)
    {
        // Rejecting null here is what lets Paint call the callback without checking it.
        _paint = paint ?? throw new ArgumentNullException(nameof(paint));
    }

    #endregion

    #region Properties

    /// <inheritdoc />
    public IEnumerable<String> InputProperties { get; set; } = Array.Empty<String>();

    /// <inheritdoc />
    public IEnumerable<String> InputArguments { get; set; } = Array.Empty<String>();

    /// <inheritdoc />
    public PaintRenderingContext2DSettings ContextOptions { get; set; } = new();

    #endregion

    #region Methods

    /// <inheritdoc />
    public void Paint(
        IPaintRenderingContext2D context,
        PaintSize size, IStylePropertyMapReadOnly properties,
        IReadOnlyList<CssStyleValue> arguments) =>
        _paint(context, size, properties, arguments);

    #endregion
}
