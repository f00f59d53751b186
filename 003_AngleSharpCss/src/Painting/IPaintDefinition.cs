namespace AngleSharp.Css.Painting;

using AngleSharp.Css.TypedOm;
using System;
using System.Collections.Generic;

/// <summary>
/// The paint callback of a paint definition.
/// </summary>
/// <param name="context">The context to draw on.</param>
/// <param name="size">The size of the painted area.</param>
/// <param name="properties">The input properties of the element.</param>
/// <param name="arguments">The arguments of the paint() function.</param>
public delegate void PaintCallback(IPaintRenderingContext2D context, PaintSize size, IStylePropertyMapReadOnly properties, IReadOnlyList<CssStyleValue> arguments);

/// <summary>
/// A painter that registerPaint stores under a name.
/// </summary>
public interface IPaintDefinition
{
    /// <summary>
    /// Gets the names of the properties the painter reads.
    /// </summary>
    IEnumerable<String> InputProperties { get; }

    /// <summary>
    /// Gets the syntaxes of the arguments of the paint() function.
    /// </summary>
    IEnumerable<String> InputArguments { get; }

    /// <summary>
    /// Gets the options of the rendering context.
    /// </summary>
    PaintRenderingContext2DSettings ContextOptions { get; }

    /// <summary>
    /// Paints on the given context.
    /// </summary>
    void Paint(IPaintRenderingContext2D context, PaintSize size, IStylePropertyMapReadOnly properties, IReadOnlyList<CssStyleValue> arguments);
}

/// <summary>
/// Loads a paint worklet module: the script host hands it in as a service of the context.
/// </summary>
public interface IPaintWorkletModuleLoader
{
    /// <summary>
    /// Loads and runs the module in the worklet's global scope.
    /// </summary>
    /// <param name="scope">The global scope the module runs in.</param>
    /// <param name="url">The resolved address of the module.</param>
    /// <param name="cancellationToken">Cancels the loading.</param>
    System.Threading.Tasks.Task LoadAsync(PaintWorkletGlobalScope scope, AngleSharp.Dom.Url url, System.Threading.CancellationToken cancellationToken);
}
