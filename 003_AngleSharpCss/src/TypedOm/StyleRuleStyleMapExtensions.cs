namespace AngleSharp.Css.TypedOm;

using AngleSharp.Attributes;
using AngleSharp.Css;
using AngleSharp.Css.Dom;
using AngleSharp.Text;

/// <summary>
/// CSS Typed OM extensions for style rules.
/// </summary>
[DomExposed("CSSStyleRule")]
public static class StyleRuleStyleMapExtensions
{
    /// <summary>
    /// Gets the style map of a style rule.
    /// </summary>
    [DomName("styleMap")]
    [DomAccessor(Accessors.Getter)]
    public static IStylePropertyMap GetStyleMap(this ICssStyleRule rule)
    {
        // The map is built from the rule's own declaration, without a document; the registry is
        // then found through the declaration's owner or the active document.
        return CssTypedOmExtensions.GetStyleMap(rule.Style);
    }
}
