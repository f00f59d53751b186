namespace AngleSharp.Css.Dom;

using AngleSharp.Css.Values;
using AngleSharp.Dom;
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// A pseudo-element box of a host element.
/// </summary>
/// <param name="host">The element the pseudo-element belongs to.</param>
public abstract class PseudoElement(IElement host)
{
    /// <summary>Gets the element the pseudo-element belongs to.</summary>
    public IElement Host => host;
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
