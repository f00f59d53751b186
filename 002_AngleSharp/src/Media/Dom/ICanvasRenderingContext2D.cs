namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;
using AngleSharp.Html.Dom;
using System;

/// <summary>
/// The 2D context of a canvas.
/// </summary>
[DomName("CanvasRenderingContext2D")]
public interface ICanvasRenderingContext2D : IRenderingContext
{
    /// <summary>
    /// Gets the canvas.
    /// </summary>
    [DomName("canvas")]
    IHtmlCanvasElement Canvas { get; }

    /// <summary>
    /// Gets or sets the width.
    /// </summary>
    [DomName("width")]
    Int32 Width { get; set; }

    /// <summary>
    /// Gets or sets the height.
    /// </summary>
    [DomName("height")]
    Int32 Height { get; set; }

    /// <summary>
    /// Pushes the current drawing state.
    /// </summary>
    [DomName("save")]
    void SaveState();

    /// <summary>
    /// Pops the last saved drawing state.
    /// </summary>
    [DomName("restore")]
    void RestoreState();
}
