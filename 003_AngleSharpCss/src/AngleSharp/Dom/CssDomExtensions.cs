namespace AngleSharp.Dom;

using AngleSharp.Css;
using AngleSharp.Css.Dom;
using System;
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
    /// Replaces the inline style by the text.
    /// </summary>
    public static void SetStyle(this IElement element, String value) => element.SetAttribute(StyleAttribute, value);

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
    /// <summary>
    /// Gets the pseudo-element of the type. Not written yet: it needs the cascade, which has
    /// not been brought into the build.
    /// </summary>
    public static ICssPseudoElement? Pseudo(this IElement element, String type) =>
        throw new NotSupportedException("Pseudo-elements are not written yet.");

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
        CssCascade.Compute(CssCascade.GetStyles(element.Owner!), element);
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
    public static IEnumerable<ICssStyleSheet> GetEffectiveStyleSheets(this IDocument document) =>
        ((document as Node)?.GetDescendants() ?? []).OfType<ILinkStyle>().Select(m => m.Sheet).OfType<ICssStyleSheet>().Where(m => !m.IsDisabled).Concat(document.GetAdoptedStyleSheets());

    private static IReadOnlyList<ICssStyleSheet> GetAdopted(INode node) =>
        Adopted.TryGetValue(node, out var sheets) ? sheets : Array.Empty<ICssStyleSheet>();

    private static void SetAdopted(INode node, IReadOnlyList<ICssStyleSheet> sheets) =>
        Adopted.AddOrUpdate(node, [.. sheets ?? throw new ArgumentNullException(nameof(sheets))]);
}

/// <summary>
/// The styles of pseudo-elements. Not written yet: they need the cascade, which has not been
/// brought into the build.
/// </summary>
public static class PseudoElementStyleExtensions
{
    /// <summary>Gets the cascaded style.</summary>
    public static ICssStyleDeclaration GetCascadedStyle(this IPseudoElement element) =>
        throw new NotSupportedException("The cascade is not written yet.");

    /// <summary>Gets the default style.</summary>
    public static ICssStyleDeclaration GetDefaultStyle(this IPseudoElement element) =>
        throw new NotSupportedException("The cascade is not written yet.");

    /// <summary>Gets the computed style before resolving.</summary>
    public static ICssStyleDeclaration GetRawComputedStyle(this IPseudoElement element) =>
        throw new NotSupportedException("The cascade is not written yet.");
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
    /// Gets the pseudo-elements of the element. Not written yet: it needs the cascade, which
    /// has not been brought into the build.
    /// </summary>
    public static ICssPseudoElementList GetPseudoElements(this IWindow window, IElement element, String? type) =>
        throw new NotSupportedException("Pseudo-elements are not written yet.");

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
    /// Gets the computed style of the element (window.getComputedStyle). Pseudo-elements are
    /// not written yet: a pseudo-element type throws NotSupportedException.
    /// </summary>
    public static ICssStyleDeclaration GetComputedStyleOfScript(this IWindow window, IElement element, String? pseudo = null) =>
        String.IsNullOrEmpty(pseudo)
            ? CssCascade.Compute(CssCascade.GetStyles(element.Owner ?? window.Document), element)
            : throw new NotSupportedException("Pseudo-elements are not written yet.");

    /// <summary>
    /// Gets the style of the element from the default sheets alone.
    /// </summary>
    public static ICssStyleDeclaration ComputeDefaultStyle(this IWindow window, IElement element) =>
        CssCascade.Compute(CssCascade.GetStyles(element.Owner ?? window.Document, true), element);

    /// <summary>
    /// Gets the cascaded declarations of the element's rules, before inheritance and initial
    /// values.
    /// </summary>
    public static ICssStyleDeclaration ComputeRawStyle(this IWindow window, IElement element)
    {
        var result = new CssStyleDeclaration(window.Document.Context);

        foreach (var property in CssCascade.Cascade(CssCascade.GetStyles(element.Owner ?? window.Document), element, true))
        {
            result.AddProperty((CssProperty)property);
        }

        return result;
    }

    private static IRenderDevice GetDevice(IWindow window) =>
        window.Document.Context.GetService<IRenderDevice>() ?? new DefaultRenderDevice();
}
