namespace AngleSharp.Css.TypedOm;

using AngleSharp.Attributes;
using AngleSharp.Css.Dom;
using AngleSharp.Dom;
using AngleSharp.Text;

/// <summary>
/// CSS Typed OM extensions for elements.
/// </summary>
[DomExposed("Element")]
public static class ElementComputedStyleMapExtensions
{
    /// <summary>
    /// Gets the computed style map of the element.
    /// </summary>
    [DomName("computedStyleMap")]
    public static IStylePropertyMapReadOnly? ComputedStyleMap(this IElement element)
    {
        // Returns null if the element has no document, the document no view, or no computed style
        // is available.
        var window = element.Owner?.DefaultView;
        var declaration = window?.GetComputedStyleOfScript(element);

        if (declaration is null)
        {
            return null;
        }

        // Computed maps list their names sorted, with standard properties ahead of custom ones.
        return new StylePropertyMapReadOnly(declaration, element.Owner?.Context, sorted: true, document: element.Owner);
    }
}
