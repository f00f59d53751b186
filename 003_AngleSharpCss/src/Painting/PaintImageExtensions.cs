/*
 * Turns paint() values into painted results. The owner document's worklet supplies the
 * registration, and the arguments are checked against the registered syntaxes. The definition's
 * Paint then runs on a context from a factory service, or on a recording context, and the result
 * wraps that context. The property-based overloads collect every paint() in a computed property in
 * value order and draw each one with the same computed style. Null stands for an unknown name,
 * arguments that do not fit, or a paint that threw.
 */
namespace AngleSharp.Css.Painting;

using AngleSharp.Css.Dom;
using AngleSharp.Css.RenderTree;
using AngleSharp.Css.TypedOm;
using AngleSharp.Css.Values;
using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Helpers which connect registered worklets to CSS values.
/// </summary>
public static class PaintImageExtensions
{
    #region Fields

    /// <summary>
    /// Name given to the temporary property registration that matches and reifies each typed
    /// argument.
    /// </summary>
    private const String ArgumentName = "--paint-argument";

    #endregion

    #region Methods

    /// <summary>
    /// Draws one CSS paint source. Returns null if the name is unknown or an
    /// explicit argument does not satisfy the registered CSS syntax.
    /// </summary>
    public static PaintImage DrawPaintImage(this IElement element, CssPaintValue paint, PaintSize size) =>
        DrawPaintImage(element, paint, size, null);

    /// <summary>
    /// Draws one CSS paint source using an existing computed style.
    /// </summary>
    public static PaintImage DrawPaintImage(
        this IElement element, CssPaintValue paint, PaintSize size,
        ICssStyleDeclaration computedStyle)
    {
        if (element is null)
        {
            throw new ArgumentNullException(nameof(element));
        }

        if (paint is null)
        {
            throw new ArgumentNullException(nameof(paint));
        }

        if (size is null)
        {
            throw new ArgumentNullException(nameof(size));
        }

        var document = element.Owner;
        // Find only looks up an existing worklet, so a document without one yields null here
        // rather than getting a new worklet.
        var worklet = document != null ? PaintWorklet.Find(document) : null;
        var registration = worklet?.Find(paint.PainterName);
        if (registration is null)
        {
            return null;
        }

        var arguments = GetArguments(registration, paint);
        if (arguments is null)
        {
            return null;
        }

        // The document is non-null here because a registration can only be found through its
        // worklet. A supplied style goes through ForScript, and otherwise one is computed from the
        // element. The wrapping map exposes only the registered input properties.
        var computed = new StylePropertyMapReadOnly(
            computedStyle != null ? ForScript(computedStyle) : GetComputedStyle(element),
            document.Context, true, document);
        var properties = new PaintInputPropertyMap(computed, registration.InputProperties);
        var dpr = worklet.DevicePixelRatio;
        var factory = document.Context?.GetService<IPaintRenderingContextFactory>();
        // A new settings object copies only Alpha, so the registration's own settings instance is
        // never handed to the factory.
        var options = new PaintRenderingContext2DSettings {
            Alpha = registration.ContextOptions.Alpha,
        };

        try
        {
            var created = factory?.Create(size, dpr, options);
            // If the factory service is absent or returns null, a recording context with the same
            // size, ratio and options is used.
            created ??= new RecordingPaintRenderingContext2D(size, dpr, options);
            var context = created;
            registration.Definition.Paint(context, size, properties, arguments);
            return new PaintImage(paint, size, dpr, context);
        }
        catch (Exception)
        {
            // Any exception from the factory or from the definition's Paint is swallowed and
            // reported as null, the same as an unknown name.
            return null;
        }
    }

    /// <summary>
    /// Finds all paint() sources in a computed CSS property and immediately
    /// materializes them into image results. The order follows the typed CSS
    /// value structure.
    /// </summary>
    public static IReadOnlyList<PaintImage> DrawPaintImages(
        this IElement element, String propertyName, PaintSize size)
    {
        if (element is null)
        {
            throw new ArgumentNullException(nameof(element));
        }

        // The style is computed once and reused for every paint() found in the property.
        return DrawPaintImages(element, GetComputedStyle(element), propertyName, size);
    }

    /// <summary>
    /// Finds all paint() sources in a rendered element's computed CSS property
    /// and immediately materializes them into image results.
    /// </summary>
    public static IReadOnlyList<PaintImage> DrawPaintImages(
        this ElementRenderNode node, String propertyName, PaintSize size)
    {
        if (node is null)
        {
            throw new ArgumentNullException(nameof(node));
        }

        // The node's stored computed style is used after ForScript, so nothing is recomputed from
        // the element.
        return DrawPaintImages(node.Ref, ForScript(node.ComputedStyle), propertyName, size);
    }

    /// <summary>
    /// Retrieves all paint() values in their computed CSS structure and order,
    /// including every paint() nested below image()/cross-fade()/conic-gradient()
    /// and similar composite values.
    /// </summary>
    public static IEnumerable<CssPaintValue> GetPaintValues(this ICssValue value)
    {
        // Depth-first walk. A paint value yields itself, list items and function arguments are
        // searched in order, and any other value yields nothing. For example, a list [paint(a),
        // f(paint(b))] where f is a function value yields a, then b.
        switch (value)
        {
            case CssPaintValue paint:
                yield return paint;
                yield break;
            case ICssMultipleValue list:
                foreach (var nested in list)
                {
                    foreach (var paint in nested.GetPaintValues())
                    {
                        yield return paint;
                    }
                }
                yield break;
            // A function value with null arguments matches no case and yields nothing.
            case ICssFunctionValue function when function.Arguments != null:
                foreach (var nested in function.Arguments)
                {
                    foreach (var paint in nested.GetPaintValues())
                    {
                        yield return paint;
                    }
                }
                break;
        }
    }

    private static IReadOnlyList<PaintImage> DrawPaintImages(
        IElement element, ICssStyleDeclaration style, String propertyName, PaintSize size)
    {
        // A missing property gives an empty array. A paint() that fails to draw leaves a null
        // entry, so the result keeps one slot per paint() found.
        if (propertyName is null)
        {
            throw new ArgumentNullException(nameof(propertyName));
        }

        var property = style.GetProperty(propertyName);
        return property?.RawValue.GetPaintValues()
            .Select(paint => DrawPaintImage(element, paint, size, style))
            .ToArray() ?? Array.Empty<PaintImage>();
    }

    private static ICssStyleDeclaration GetComputedStyle(IElement element)
    {
        // With a default view, the script-facing computed style is used. Otherwise the element's
        // current style is computed directly and passed through ForScript.
        var view = element.Owner?.DefaultView;
        return view != null
            ? view.GetComputedStyleOfScript(element)
            : ForScript(element.ComputeCurrentStyle());
    }

    /// <summary>
    /// Only a CssStyleDeclaration is rewritten via WithInitialValues; other implementations pass
    /// through unchanged.
    /// </summary>
    private static ICssStyleDeclaration ForScript(ICssStyleDeclaration style) =>
        style is CssStyleDeclaration declaration
            ? declaration.WithInitialValues()
            : style;

    /// <summary>
    /// With no registered syntaxes, every argument is passed as unparsed text of its CSS. Otherwise
    /// the counts must match exactly; for example, two syntaxes and three arguments give null.
    /// </summary>
    private static IReadOnlyList<CssStyleValue> GetArguments(
        PaintRegistration registration, CssPaintValue paint)
    {
        var raw = paint.Arguments;
        var syntaxes = registration.ArgumentSyntaxes;
        if (syntaxes.Length == 0)
        {
            return raw.Select(m => CssUnparsedValue.FromText(m.CssText)).ToArray();
        }

        if (syntaxes.Length != raw.Length)
        {
            return null;
        }

        var result = new CssStyleValue[raw.Length];
        for (var i = 0; i < raw.Length; i++)
        {
            var text = raw[i].CssText;

            var syntax = syntaxes[i];
            // The universal syntax accepts anything, so the text is passed on unparsed without
            // matching.
            if (syntax.IsUniversal)
            {
                result[i] = CssUnparsedValue.FromText(text);
                continue;
            }

            // A temporary registration for this syntax lets declared-value matching check the
            // text. A failed match rejects the whole argument list.
            var registered = new CssPropertyRegistration(
                ArgumentName, syntax, false, null, CssPropertyRegistrationOrigin.Rule);
            var value = registered.MatchDeclared(new CssAnyValue(text));
            if (value is null)
            {
                return null;
            }

            var styles = CssStyleValueReifier.ReifyAll(ArgumentName, value, registered);
            // Exactly one reified value is used as is. Zero or several values fall back to
            // unparsed text.
            result[i] = styles.Count == 1 ? styles[0] : CssUnparsedValue.FromText(text);
        }

        return result;
    }

    #endregion
}
