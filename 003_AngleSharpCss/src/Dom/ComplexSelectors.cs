namespace AngleSharp.Css.Dom;

using AngleSharp.Dom;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Compound selectors joined by combinators, matched from the subject (the last) leftwards.
/// </summary>
/// <param name="compounds">The compound selectors, left to right.</param>
/// <param name="symbols">The combinators between them (CombinatorSymbols).</param>
sealed class ComplexSelector(List<ISelector> compounds, List<String> symbols) : ISelector
{
    public Priority Specificity => compounds.Aggregate(Priority.Zero, (sum, m) => sum + m.Specificity);

    /// <summary>
    /// A relative selector's anchor has no text, so its leading combinator starts the text.
    /// </summary>
    public String Text
    {
        get
        {
            var text = new StringBuilder(compounds[0].Text);

            for (var i = 0; i < symbols.Count; i++)
            {
                text.Append(symbols[i] == CombinatorSymbols.Descendant ? " " : $" {symbols[i]} ").Append(compounds[i + 1].Text);
            }

            return text.ToString().TrimStart();
        }
    }

    public void Accept(ISelectorVisitor visitor) => visitor.Combinator(compounds, symbols);

    public Boolean Match(IElement element, IElement scope) => Match(compounds.Count - 1, element, scope);

    /// <summary>
    /// The child and next-sibling combinators try one element; the descendant and
    /// subsequent-sibling combinators try each ancestor or previous sibling in turn.
    /// </summary>
    private Boolean Match(Int32 index, IElement element, IElement scope)
    {
        if (!compounds[index].Match(element, scope))
        {
            return false;
        }
        else if (index == 0)
        {
            return true;
        }

        var symbol = symbols[index - 1];
        var sibling = symbol is CombinatorSymbols.Adjacent or CombinatorSymbols.Sibling;
        // A pseudo-element's compound has tested its host, so the combinator goes on from there.
        element = element is PseudoElement pseudo ? pseudo.Host : element;

        for (var next = sibling ? element.PreviousElementSibling : element.ParentElement; next is not null;
            next = sibling ? next.PreviousElementSibling : next.ParentElement)
        {
            if (Match(index - 1, next, scope))
            {
                return true;
            }
            else if (symbol is CombinatorSymbols.Child or CombinatorSymbols.Adjacent)
            {
                break;
            }
        }

        return false;
    }
}

/// <summary>
/// A selector list: an element matches if it matches any of them. Its specificity is the
/// highest of the list, as for :is() and :not().
/// </summary>
sealed class ListSelector : Selectors, ISelector
{
    private ISelector[]? _pseudoTargets;

    public void Accept(ISelectorVisitor visitor) => visitor.List(_selectors);

    public Boolean Match(IElement element, IElement scope) => For(element).Any(m => m.Match(element, scope));

    protected override String Stringify() => String.Join(", ", _selectors.Select(m => m.Text));

    protected override Priority ComputeSpecificity() =>
        _selectors.Select(m => m.Specificity).MaxBy(m => (m.Ids, m.Classes, m.Tags));

    /// <summary>
    /// Gets the highest specificity of the selectors that the element matches, by which the
    /// list of a style rule is ranked.
    /// </summary>
    public Priority GetSpecificity(IElement element, IElement scope) =>
        For(element).Where(m => m.Match(element, scope)).Select(m => m.Specificity).MaxBy(m => (m.Ids, m.Classes, m.Tags));

    /// <summary>
    /// A pseudo-element is tried only with the selectors that target one, where the list has
    /// any; a list in :is() or :not() after a pseudo-element has none and tests it as it is.
    /// Those selectors are found once, and again after a change of the list.
    /// </summary>
    private IEnumerable<ISelector> For(IElement element) =>
        element is PseudoElement && (_pseudoTargets ??= _selectors.Where(PseudoElementSubjectVisitor.TargetsPseudoElement).ToArray()) is { Length: > 0 } targeting ? targeting : _selectors;

    protected override void Invalidate()
    {
        base.Invalidate();
        _pseudoTargets = null;
    }
}

/// <summary>
/// The pseudo-classes taking a selector list: :is() (and its old name :matches()), :where()
/// with no specificity, :not(), and :has() with relative selectors anchored at the element.
/// </summary>
/// <param name="name">The name of the pseudo-class.</param>
/// <param name="argument">The selector list of the argument.</param>
sealed class MatchingPseudoClassSelector(String name, ISelector argument) : ISelector
{
    public Priority Specificity => name.Is(PseudoClassNames.Where) ? Priority.Zero : argument.Specificity;

    public String Text => PseudoClassNames.Separator + name + "(" + argument.Text + ")";

    /// <summary>
    /// The visitor sees the name with the argument, such as "is(.a)".
    /// </summary>
    public void Accept(ISelectorVisitor visitor) => visitor.PseudoClass(name + "(" + argument.Text + ")");

    /// <summary>
    /// :has() tries the elements below the parent, which holds the descendants and the later
    /// siblings; the element itself is the anchor of the relative selectors.
    /// </summary>
    public Boolean Match(IElement element, IElement scope) => name switch
    {
        "not" => !argument.Match(element, scope),
        "has" => ((element.Parent ?? element) as Node)!.GetDescendants().OfType<IElement>().Any(m => m != element && argument.Match(m, element)),
        _ => argument.Match(element, scope),
    };
}

/// <summary>
/// The anchor of a relative selector in :has(): it stands for the element that :has() tests,
/// which is handed in as the scope.
/// </summary>
sealed class RelativeAnchorSelector : ISelector
{
    public Priority Specificity => Priority.Zero;

    public String Text => String.Empty;

    public void Accept(ISelectorVisitor visitor)
    {
    }

    public Boolean Match(IElement element, IElement scope) => element == scope;
}

/// <summary>
/// :nth-child(an+b [of S]), :nth-last-child(), :nth-of-type() and :nth-last-of-type(): the
/// element's position among its siblings (of the same type, or matching S) is a*n+b for some
/// n of 0 or more.
/// </summary>
/// <param name="name">The name of the pseudo-class.</param>
/// <param name="step">The step a.</param>
/// <param name="offset">The offset b.</param>
/// <param name="of">The selector S that the counted siblings match, if any.</param>
sealed class ChildSelector(String name, Int32 step, Int32 offset, ISelector? of) : ISelector
{
    public Priority Specificity => Priority.OneClass + (of?.Specificity ?? Priority.Zero);

    public String Text
    {
        get
        {
            var a = step switch { 0 => String.Empty, 1 => "n", -1 => "-n", _ => step + "n" };
            var b = step != 0 && offset > 0 ? "+" + offset : step != 0 && offset == 0 ? String.Empty : offset.ToString();
            return $"{PseudoClassNames.Separator}{name}({a}{b}{(of is null ? String.Empty : " of " + of.Text)})";
        }
    }

    public void Accept(ISelectorVisitor visitor) => visitor.Child(name, step, offset, of);

    public Boolean Match(IElement element, IElement scope)
    {
        if (of is not null && !of.Match(element, scope))
        {
            return false;
        }

        var counts = name.EndsWith("of-type") ? SameType(element) : of is null ? null : m => of.Match(m, scope);
        var n = Position(element, name.Contains("last"), counts) - offset;
        return step == 0 ? n == 0 : n / step >= 0 && n % step == 0;
    }

    /// <summary>
    /// Tests whether an element has the element's type.
    /// </summary>
    public static Func<IElement, Boolean> SameType(IElement element) =>
        m => m.LocalName.Is(element.LocalName) && m.NamespaceUri.Is(element.NamespaceUri);

    /// <summary>
    /// Gets the 1-based position of the element among its element siblings, or among those
    /// that the counts test passes, from the start or the end.
    /// </summary>
    public static Int32 Position(IElement element, Boolean fromEnd, Func<IElement, Boolean>? counts)
    {
        if (counts is null && element is Node { Parent: { } parent } node)
        {
            return ChildPositionMemo.GetPosition(parent.ChildNodes, node, fromEnd);
        }

        var position = 1;

        for (var sibling = fromEnd ? element.NextElementSibling : element.PreviousElementSibling; sibling is not null;
            sibling = fromEnd ? sibling.NextElementSibling : sibling.PreviousElementSibling)
        {
            if (counts is null || counts(sibling))
            {
                position++;
            }
        }

        return position;
    }
}
