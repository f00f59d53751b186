/*
 * Holds an image value and a repetition string that are fixed at construction; only code inside
 * the library can create an instance.
 */
namespace AngleSharp.Css.Painting;

using AngleSharp.Attributes;
using AngleSharp.Css.TypedOm;
using System;

/// <summary>
/// Represents a CanvasPattern.
/// </summary>
[DomName("CanvasPattern")]
public sealed class CanvasPattern
{
    #region ctor

    internal CanvasPattern(CssImageValue image, String repetition)
    {
        Image = image;
        Repetition = repetition;
    }

    #endregion

    #region Properties

    public CssImageValue Image { get; }

    public String Repetition { get; }

    #endregion
}
