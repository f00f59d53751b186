namespace AngleSharp.Css.TypedOm;

using AngleSharp.Attributes;
using AngleSharp.Css;
using AngleSharp.Css.Dom;
using AngleSharp.Dom;
using AngleSharp.Text;

/// <summary>
/// CSS Typed OM extensions for elements.
/// </summary>
[DomExposed("HTMLElement")]
[DomExposed("SVGElement")]
public static class ElementStyleMapExtensions
{
    /// <summary>
    /// Gets the attribute style map of the element, giving script access to
    /// its style attribute as style map.
    /// </summary>
    [DomName("attributeStyleMap")]
    [DomAccessor(Accessors.Getter)]
    public static IStylePropertyMap? GetAttributeStyleMap(this IElement element)
    {
        var style = ElementCssInlineStyleExtensions.GetStyle(element);
        // Returns null if the element has no inline style declaration.
        return style is null ? null : CssTypedOmExtensions.GetStyleMap(style, element.Owner);
    }
}
