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

/// <summary>
/// The @property rule of the style sheet model, which turns its descriptors into a
/// registration.
/// </summary>
public abstract class CssPropertyRule
{
    /// <summary>
    /// Creates the registration of the rule's descriptors, or null if they are invalid.
    /// </summary>
    internal abstract CssPropertyRegistration? CreateRegistration();
}

/// <summary>
/// A constructed style sheet (new CSSStyleSheet(options)); its rules come with the style sheet
/// parser.
/// </summary>
/// <param name="window">The window the sheet is constructed in.</param>
/// <param name="baseUrl">The base address of relative addresses in the sheet.</param>
/// <param name="media">The media text.</param>
/// <param name="disabled">Whether the sheet is disabled.</param>
public class CssStyleSheet(IWindow? window, String? baseUrl, String? media, Boolean disabled)
{
    /// <summary>Gets the window the sheet is constructed in.</summary>
    public IWindow? Window => window;

    /// <summary>Gets the base address.</summary>
    public String? BaseUrl => baseUrl;

    /// <summary>Gets the media text.</summary>
    public String MediaText => media ?? String.Empty;

    /// <summary>Gets or sets whether the sheet is disabled.</summary>
    public Boolean IsDisabled { get; set; } = disabled;
}

/// <summary>
/// Evaluates media lists. Not written yet: media queries have not been brought into the build.
/// </summary>
public static class MediaListExtensions
{
    /// <summary>
    /// Tests the media list against the device; an empty list matches.
    /// </summary>
    public static Boolean Validate(this IMediaList list, IRenderDevice device) =>
        list.Length == 0 ? true : throw new NotSupportedException("Media queries are not evaluated yet.");
}

/// <summary>
/// Evaluates condition rules. Not written yet: media queries and @supports have not been
/// brought into the build.
/// </summary>
public static class CssRuleExtensions
{
    /// <summary>
    /// Tests the condition of the rule against the device.
    /// </summary>
    public static Boolean IsValid(this ICssConditionRule rule, IRenderDevice device) =>
        throw new NotSupportedException("Conditions are not evaluated yet.");
}
