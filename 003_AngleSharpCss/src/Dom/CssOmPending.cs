namespace AngleSharp.Css.Dom;

using AngleSharp.Css.Values;
using AngleSharp.Dom;
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// A pseudo-element box of a host element: an element of the host's document that stands
/// outside the tree, named by its type.
/// </summary>
/// <param name="host">The element the pseudo-element belongs to.</param>
/// <param name="type">The type, such as "::before".</param>
public abstract class PseudoElement(IElement host, String type) : Element((Document)host.Owner!, type, null, null)
{
    /// <summary>Gets the element the pseudo-element belongs to.</summary>
    public IElement Host => host;

    /// <summary>A pseudo-element has no children to parse.</summary>
    public override IElement ParseSubtree(String html) => throw new DomException(DomError.NotSupported);

    /// <summary>A pseudo-element is not cloned; it is had from its host.</summary>
    public override Node Clone(Document owner, Boolean deep) => throw new DomException(DomError.NotSupported);
}

/// <summary>
/// The pseudo-element of a type of a host (element.pseudo("::before")), one for each; its
/// style is computed from the rules whose selector targets it.
/// </summary>
sealed class CssPseudoElement(IElement host, String type) : PseudoElement(host, type), ICssPseudoElement, IPseudoElement
{
    public String Type => LocalName;

    public ICssStyleDeclaration Style => CssCascade.Compute(CssCascade.GetStyles(this), this);
}

/// <summary>
/// Pseudo-class states forced on elements (as developer tools force :hover), kept as long as
/// the element lives.
/// </summary>
public static class PseudoClassStateStore
{
    private static readonly ConditionalWeakTable<IElement, System.Collections.Generic.Dictionary<String, Boolean>> States = new();

    /// <summary>
    /// Forces the state of the pseudo-class (such as "hover") on the element; null lifts it.
    /// </summary>
    public static void Set(IElement element, String pseudoClass, Boolean? state)
    {
        var states = States.GetOrCreateValue(element);

        if (state is Boolean forced)
        {
            states[pseudoClass] = forced;
        }
        else
        {
            states.Remove(pseudoClass);
        }
    }

    /// <summary>
    /// Gets the forced state of the pseudo-class on the element.
    /// </summary>
    /// <returns>True if a state is forced.</returns>
    public static Boolean TryGet(IElement element, String pseudoClass, out Boolean state)
    {
        state = false;
        return States.TryGetValue(element, out var states) && states.TryGetValue(pseudoClass, out state);
    }
}
