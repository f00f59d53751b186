namespace AngleSharp.Css.Dom;

using AngleSharp.Css.Values;
using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The context that a declaration is computed in.
/// </summary>
public interface ICssComputeContext
{
    /// <summary>Gets the browsing context.</summary>
    IBrowsingContext Context { get; }
}

/// <summary>
/// A value that a declaration takes from the element's parent.
/// </summary>
/// <param name="parent">The declaration of the parent element.</param>
public sealed class CssChildValue(ICssProperty parent) : ICssValue
{
    /// <summary>Gets the declaration of the parent element.</summary>
    public ICssProperty Parent => parent;

    /// <inheritdoc />
    public String CssText => parent.Value;
}

/// <summary>
/// Computes declarations.
/// </summary>
public static class CssPropertyExtensions
{
    /// <summary>
    /// Gets the computed declaration: a value taken from the parent becomes the parent's.
    /// </summary>
    public static ICssProperty Compute(this ICssProperty property, ICssComputeContext context) =>
        property.RawValue is CssChildValue child ? child.Parent.Compute(context) : property;
}

/// <summary>
/// The cascade: the declarations of the rules that match an element, ordered by origin,
/// importance, layer, specificity and source order, with the presentational hints below the
/// author rules and the inline style above them; then inheritance and initial values.
/// </summary>
internal static class CssCascade
{
    private sealed record ComputeContext(IBrowsingContext Context) : ICssComputeContext;

    /// <summary>
    /// Gets the style rules of the node's tree: those of the context's default sheets, then those
    /// of the document's sheets, or in a shadow tree those of its shadow root, with the host as
    /// the scope and the collection of the host's tree as the outer one.
    /// </summary>
    public static StyleCollection GetStyles(INode node, Boolean defaultsOnly = false)
    {
        var document = node as IDocument ?? node.Owner!;
        var context = document.Context;
        var device = context.GetService<IRenderDevice>() ?? new DefaultRenderDevice();
        var defaults = context.GetServices<ICssDefaultStyleSheetProvider>().Select(m => m.Default).OfType<ICssStyleSheet>().ToArray();
        var root = (node is PseudoElement pseudo ? pseudo.Host : node).GetRoot() as IShadowRoot;
        var sheets = root?.GetEffectiveStyleSheets() ?? document.GetEffectiveStyleSheets();
        return new StyleCollection(defaults, defaultsOnly ? [] : sheets.ToArray(), device, root?.Host, document)
        {
            OuterProvider = root?.Host is { } host ? () => GetStyles(host, defaultsOnly) : null,
        };
    }

    /// <summary>
    /// Computes the style of the element: the cascaded values, the inherited ones and the
    /// initial ones, with logical properties mapped to physical ones.
    /// </summary>
    public static CssStyleDeclaration Compute(StyleCollection styles, IElement element)
    {
        var context = element.Owner!.Context;
        var parent = (element is PseudoElement pseudo ? pseudo.Host : element.ParentElement) is { } p ? Compute(styles, p) :
            element.Parent is IShadowRoot && styles is { Scope: { } host, Outer: { } outer } ? Compute(outer, host) : null;
        var registry = styles.GetRegistrations();
        var result = new CssStyleDeclaration(context);
        var reset = new HashSet<String>(StringComparer.OrdinalIgnoreCase);

        foreach (var property in Cascade(styles, element, true))
        {
            var keyword = property.Value.Trim().ToLowerInvariant();
            var inherits = Inherits(property.Name, registry, context);

            if (keyword is "inherit" || keyword is "unset" or "revert" or "revert-layer" && inherits)
            {
                if (parent?.GetDeclaration(property.Name) is CssProperty inherited)
                {
                    result.AddProperty(inherited);
                }
            }
            else if (keyword is not ("initial" or "unset" or "revert" or "revert-layer"))
            {
                result.AddProperty((CssProperty)property);
            }
            else
            {
                reset.Add(property.Name);
            }
        }

        foreach (var inherited in parent?.GetLocalDeclarations() ?? [])
        {
            if (result.GetDeclaration(inherited.Name) is null && !reset.Contains(inherited.Name) && Inherits(inherited.Name, registry, context))
            {
                result.AddProperty((CssProperty)inherited);
            }
        }

        foreach (var registration in registry.Registrations)
        {
            if (result.GetDeclaration(registration.Name) is null && registration.InitialValue is { } initial)
            {
                result.AddProperty(new CssProperty(registration.Name, null, PropertyFlags.None, initial));
            }
        }

        LogicalProperties.Apply(result, new ComputeContext(context));
        return result.WithInitialValues();
    }

    /// <summary>
    /// Gets the cascaded declarations of the element, one a property, in the order of the
    /// cascade.
    /// </summary>
    public static IEnumerable<ICssProperty> Cascade(StyleCollection styles, IElement element, Boolean hintsAndInline)
    {
        var rules = styles.GetRules();
        var defaults = styles.GetDefaultRuleCount();
        var matches = styles.TakeMatches();
        var entries = new List<(Int32 Tier, Int32 Layer, Priority Specificity, Int32 Order, ICssProperty Property)>();

        foreach (var index in styles.GetIndex().GetCandidates(element))
        {
            if (rules[index] is CssStyleRule rule && rule.TryMatch(element, styles.Scope, out var specificity))
            {
                matches.Add(new RuleMatch(rule, index, specificity));
            }
        }

        foreach (var match in matches)
        {
            var author = match.Index >= defaults;
            var rank = styles.GetLayerRank(match.Index);

            foreach (var property in match.Rule.Style)
            {
                // Normal: default, hints, author, inline; important: author, inline, default.
                // Important declarations of earlier layers beat those of later ones.
                var tier = property.IsImportant ? (author ? 4 : 6) : (author ? 2 : 0);
                entries.Add((tier, property.IsImportant ? -rank : rank, match.Specificity, match.Index, property));
            }
        }

        styles.ReturnMatches(matches);

        if (hintsAndInline)
        {
            var hints = PresentationalHints.GetDeclarations(element);
            var declaration = new CssStyleDeclaration(element.Owner?.Context) { CssText = hints ?? String.Empty };
            entries.AddRange(declaration.Select(m => (1, 0, Priority.Zero, 0, m)));
            entries.AddRange((element.GetStyle() ?? Enumerable.Empty<ICssProperty>()).Select(m => (m.IsImportant ? 5 : 3, 0, Priority.Zero, 0, m)));
        }

        return entries
            .OrderBy(m => m.Tier).ThenBy(m => m.Layer)
            .ThenBy(m => m.Specificity.Ids).ThenBy(m => m.Specificity.Classes).ThenBy(m => m.Specificity.Tags)
            .ThenBy(m => m.Order)
            // The winner of each name, kept in the cascade order of the winners.
            .Reverse().DistinctBy(m => m.Property.Name).Reverse()
            .Select(m => m.Property);
    }

    private static Boolean Inherits(String name, CssPropertyRegistry registry, IBrowsingContext context) =>
        name.StartsWith("--") ? registry.Get(name)?.Inherits ?? true : context.GetDeclarationInfo(name).Flags.HasFlag(PropertyFlags.Inherited);
}
