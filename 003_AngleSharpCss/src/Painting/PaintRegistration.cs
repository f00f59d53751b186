/*
 * Builds an immutable snapshot of a paint definition when it is registered. Input properties are
 * filtered to supported names, normalized and deduplicated in first-seen order. Argument syntaxes
 * are parsed up front, and only the Alpha option is copied. Later changes to the definition's
 * lists or settings object do not reach these copies.
 */
namespace AngleSharp.Css.Painting;

using AngleSharp.Css.TypedOm;
using AngleSharp.Css.Values;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class PaintRegistration
{
    private PaintRegistration(
        String name,
        IPaintDefinition definition,
        String[] inputProperties,
        CssPropertySyntax[] argumentSyntaxes,
        PaintRenderingContext2DSettings contextOptions)
    {
        Name = name;
        Definition = definition;
        InputProperties = inputProperties;
        ArgumentSyntaxes = argumentSyntaxes;
        ContextOptions = contextOptions;
    }

    public static PaintRegistration Create(
        AngleSharp.IBrowsingContext context,
        String name,
        IPaintDefinition definition)
    {
        var properties = new List<String>();
        foreach (var property in definition.InputProperties ?? Enumerable.Empty<String>())
        {
            // Null entries and unsupported properties are skipped silently, not rejected.
            if (property != null && IsSupported(context, property))
            {
                var normalized = TypedOmProperties.Normalize(property);
                if (!properties.Contains(normalized))
                {
                    properties.Add(normalized);
                }
            }
        }

        // ToArray forces parsing now, so one invalid syntax text makes registration throw. A null
        // entry is parsed as empty text.
        var syntaxes = (definition.InputArguments ?? Enumerable.Empty<String>()).Select(text =>
        {
            var syntax = CssPropertySyntax.Parse(text ?? string.Empty);
            return syntax ?? throw new ArgumentException(
                $"The syntax '{text}' of an input argument is not valid.", nameof(definition));
        }).ToArray();
        var options = definition.ContextOptions ?? new PaintRenderingContext2DSettings();

        return new PaintRegistration(
            name,
            definition,
            properties.ToArray(),
            syntaxes,
            new PaintRenderingContext2DSettings { Alpha = options.Alpha });
    }

    public String Name { get; }

    public IPaintDefinition Definition { get; }

    public String[] InputProperties { get; }

    public CssPropertySyntax[] ArgumentSyntaxes { get; }

    public PaintRenderingContext2DSettings ContextOptions { get; }

    /// <summary>
    /// Custom property names are always accepted. Any other name is accepted when the lookup of its
    /// lowercase form does not throw ArgumentException.
    /// </summary>
    private static Boolean IsSupported(AngleSharp.IBrowsingContext context, String property)
    {
        if (CssPropertyRegistration.IsCustomPropertyName(property))
        {
            return true;
        }

        try
        {
            TypedOmProperties.GetInfo(context, property.ToLowerInvariant());
            return true;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }
}
