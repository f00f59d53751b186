namespace AngleSharp.Dom;

using AngleSharp.Css;
using AngleSharp.Css.Dom;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using AngleSharp.Html.Dom;
using AngleSharp.Svg.Dom;
using System.Runtime.CompilerServices;

/// <summary>
/// The inline style of an element (HTMLElement.style and SVGElement.style).
/// </summary>
public static class ElementCssInlineStyleExtensions
{
    private const String StyleAttribute = "style";
    private static readonly ConditionalWeakTable<IElement, InlineStyle> Styles = new();

    /// <summary>
    /// Gets the inline style declaration of an HTML or SVG element, kept in step with the style
    /// attribute both ways; null for other elements.
    /// </summary>
    public static ICssStyleDeclaration? GetStyle(this IElement element) =>
        element is IHtmlElement or ISvgElement ? Styles.GetValue(element, m => new InlineStyle(m)) : null;

    /// <summary>
    /// Replaces the inline style by the text, as its cssText does, so that the style attribute
    /// holds the serialization; for other elements the attribute takes the text.
    /// </summary>
    public static void SetStyle(this IElement element, String value)
    {
        if (element.GetStyle() is { } style)
        {
            style.CssText = value;
        }
        else
        {
            element.SetAttribute(StyleAttribute, value);
        }
    }

    /// <summary>
    /// The declarations of the style attribute: read again when the attribute's text changed,
    /// and written to it on every change.
    /// </summary>
    private sealed class InlineStyle(IElement element) : CssStyleDeclaration(element.Owner?.Context)
    {
        private String? _text;

        protected override void OnReading()
        {
            var text = element.GetAttribute(StyleAttribute);

            if (text != _text)
            {
                _text = text;
                Reset(text ?? String.Empty);
            }
        }

        protected override void OnChanged()
        {
            _text = Serialize();
            element.SetAttribute(StyleAttribute, _text);
        }
    }
}

/// <summary>
/// The CSS members of Element.
/// </summary>
public static class CssElementExtensions
{
    private static readonly ConditionalWeakTable<IElement, ConcurrentDictionary<String, ICssPseudoElement>> PseudoElements = new();

    /// <summary>
    /// Gets the pseudo-element of the type ("::before", "::after", "::first-line" or
    /// "::first-letter", or one of them with a single colon), the same object each time; null
    /// for a type that is no pseudo-element.
    /// </summary>
    public static ICssPseudoElement? Pseudo(this IElement element, String type)
    {
        var name = type.StartsWith("::") ? type[2..] : type.StartsWith(':') ? type[1..] : String.Empty;
        return PseudoElementSubjectVisitor.IsLegacyPseudoElement(name) ?
            PseudoElements.GetOrCreateValue(element).GetOrAdd("::" + name.ToLowerInvariant(), m => new CssPseudoElement(element, m)) :
            null;
    }

    /// <summary>
    /// Gets the text of the element. This library lays nothing out, so the rendered text is
    /// the text content.
    /// </summary>
    public static String GetInnerText(this IElement element) => element.TextContent ?? String.Empty;

    /// <summary>
    /// Replaces the children of the element by the text.
    /// </summary>
    public static void SetInnerText(this IElement element, String value) => element.TextContent = value;

    /// <summary>
    /// Gets the computed style of the element in its document.
    /// </summary>
    public static ICssStyleDeclaration ComputeCurrentStyle(this IElement element) =>
        CssCascade.Compute(CssCascade.GetStyles(element), element);
}

/// <summary>
/// The style sheets of documents and shadow roots.
/// </summary>
public static class DocumentStyleSheetExtensions
{
    private static readonly ConditionalWeakTable<INode, IReadOnlyList<ICssStyleSheet>> Adopted = new();

    /// <summary>
    /// Gets the adopted style sheets of the document.
    /// </summary>
    public static IReadOnlyList<ICssStyleSheet> GetAdoptedStyleSheets(this IDocument document) => GetAdopted(document);

    /// <summary>
    /// Replaces the adopted style sheets of the document.
    /// </summary>
    public static void SetAdoptedStyleSheets(this IDocument document, IReadOnlyList<ICssStyleSheet> sheets) => SetAdopted(document, sheets);

    /// <summary>
    /// Gets the adopted style sheets of the shadow root.
    /// </summary>
    public static IReadOnlyList<ICssStyleSheet> GetAdoptedStyleSheets(this IShadowRoot root) => GetAdopted(root);

    /// <summary>
    /// Replaces the adopted style sheets of the shadow root.
    /// </summary>
    public static void SetAdoptedStyleSheets(this IShadowRoot root, IReadOnlyList<ICssStyleSheet> sheets) => SetAdopted(root, sheets);

    /// <summary>
    /// Gets the enabled style sheets of the document in tree order, then its adopted ones.
    /// </summary>
    public static IEnumerable<ICssStyleSheet> GetEffectiveStyleSheets(this IDocument document) => GetEffective(document, document.StyleSheets);

    /// <summary>
    /// Gets the enabled style sheets of the shadow root in tree order, then its adopted ones.
    /// </summary>
    public static IEnumerable<ICssStyleSheet> GetEffectiveStyleSheets(this IShadowRoot root) => GetEffective(root, root.StyleSheets);

    private static IEnumerable<ICssStyleSheet> GetEffective(INode node, IStyleSheetList sheets) =>
        ((StyleSheetList)sheets).Sheets.OfType<ICssStyleSheet>().Where(m => !m.IsDisabled).Concat(GetAdopted(node));

    private static IReadOnlyList<ICssStyleSheet> GetAdopted(INode node) =>
        Adopted.TryGetValue(node, out var sheets) ? sheets : Array.Empty<ICssStyleSheet>();

    private static void SetAdopted(INode node, IReadOnlyList<ICssStyleSheet> sheets) =>
        Adopted.AddOrUpdate(node, [.. sheets ?? throw new ArgumentNullException(nameof(sheets))]);
}

/// <summary>
/// The styles of pseudo-elements, as the window gives those of elements.
/// </summary>
public static class PseudoElementStyleExtensions
{
    /// <summary>Gets the cascaded declarations of the rules that target it.</summary>
    public static ICssStyleDeclaration GetCascadedStyle(this IPseudoElement element) =>
        WindowCssExtensions.GetCascadedStyle(CssCascade.GetStyles(element), element);

    /// <summary>Gets the style from the default sheets alone.</summary>
    public static ICssStyleDeclaration GetDefaultStyle(this IPseudoElement element) =>
        CssCascade.Compute(CssCascade.GetStyles(element, true), element);

    /// <summary>Gets the computed style before resolving (this library resolves nothing further).</summary>
    public static ICssStyleDeclaration GetRawComputedStyle(this IPseudoElement element) =>
        CssCascade.Compute(CssCascade.GetStyles(element), element);
}

/// <summary>
/// The CSS members of Window.
/// </summary>
public static class WindowCssExtensions
{
    /// <summary>
    /// Gets a live media query list, evaluated against the window's device.
    /// </summary>
    public static IMediaQueryList MatchMedia(this IWindow window, String mediaText) =>
        new MediaQueryList(window.Document.Context, GetDevice(window), mediaText);

    /// <summary>
    /// Gets the pseudo-elements of the element, of the type or of every type: ::before and
    /// ::after only where their content is other than none or normal.
    /// </summary>
    public static ICssPseudoElementList GetPseudoElements(this IWindow window, IElement element, String? type)
    {
        var styles = CssCascade.GetStyles(element);
        var types = type is null ? new[] { PseudoElementNames.Before, PseudoElementNames.After, PseudoElementNames.FirstLine, PseudoElementNames.FirstLetter }.Select(m => "::" + m) : [type];
        return new PseudoElementList([.. types.Select(element.Pseudo).OfType<CssPseudoElement>().Where(m => m.Type is not ("::before" or "::after") ||
            styles.GetIndex().MayDeclareContent(m) && CssCascade.Compute(styles, m).GetPropertyValue(PropertyNames.Content) is not ("none" or "normal" or ""))]);
    }

    /// <summary>
    /// Gets the width of the viewport of the window's device.
    /// </summary>
    public static Int32 InnerWidth(this IWindow window) => GetDevice(window).ViewPortWidth;

    /// <summary>
    /// Gets the height of the viewport of the window's device.
    /// </summary>
    public static Int32 InnerHeight(this IWindow window) => GetDevice(window).ViewPortHeight;

    /// <summary>
    /// Gets the ratio of device pixels to CSS pixels: the device's resolution over 96 dpi.
    /// </summary>
    public static Double DevicePixelRatio(this IWindow window) => GetDevice(window).Resolution / 96.0;

    /// <summary>
    /// Gets the computed style of the element (window.getComputedStyle), or of its
    /// pseudo-element where the type starts with a colon: empty for a type that is no
    /// pseudo-element.
    /// </summary>
    public static ICssStyleDeclaration GetComputedStyleOfScript(this IWindow window, IElement element, String? pseudo = null) =>
        pseudo?.StartsWith(':') is true
            ? element.Pseudo(pseudo)?.Style ?? new CssStyleDeclaration(window.Document.Context)
            : CssCascade.Compute(CssCascade.GetStyles(element), element);

    /// <summary>
    /// Gets the style of the element from the default sheets alone.
    /// </summary>
    public static ICssStyleDeclaration ComputeDefaultStyle(this IWindow window, IElement element) =>
        CssCascade.Compute(CssCascade.GetStyles(element, true), element);

    /// <summary>
    /// Gets the cascaded declarations of the element's rules, before inheritance and initial
    /// values.
    /// </summary>
    public static ICssStyleDeclaration ComputeRawStyle(this IWindow window, IElement element) =>
        GetCascadedStyle(CssCascade.GetStyles(element), element);

    internal static ICssStyleDeclaration GetCascadedStyle(StyleCollection styles, IElement element)
    {
        var result = new CssStyleDeclaration(element.Owner?.Context);

        foreach (var property in CssCascade.Cascade(styles, element, true))
        {
            result.AddProperty((CssProperty)property);
        }

        return result;
    }

    /// <summary>
    /// The pseudo-elements that GetPseudoElements gives.
    /// </summary>
    private sealed class PseudoElementList(IReadOnlyList<ICssPseudoElement> items) : ICssPseudoElementList
    {
        public Int32 Length => items.Count;

        public ICssPseudoElement? this[Int32 index] => index >= 0 && index < items.Count ? items[index] : null;

        public ICssPseudoElement? this[String type] => items.FirstOrDefault(m => m.Type.Equals(type, StringComparison.OrdinalIgnoreCase));
    }

    private static IRenderDevice GetDevice(IWindow window) =>
        window.Document.Context.GetService<IRenderDevice>() ?? new DefaultRenderDevice();
}
