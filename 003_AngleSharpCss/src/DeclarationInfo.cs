namespace AngleSharp.Css;

using AngleSharp.Css.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using static ValueConverters;

/// <summary>
/// The flags of a CSS property.
/// </summary>
[Flags]
public enum PropertyFlags : Byte
{
    /// <summary>No flags.</summary>
    None = 0,
    /// <summary>The property inherits.</summary>
    Inherited = 1,
    /// <summary>The property is a shorthand.</summary>
    Shorthand = 2,
    /// <summary>The property is not known.</summary>
    Unknown = 128,
}

/// <summary>
/// What the declaration model knows of a property: its flags, the converter of its values and
/// its initial value.
/// </summary>
/// <param name="name">The name of the property.</param>
/// <param name="converter">The converter of its values.</param>
/// <param name="flags">Its flags.</param>
/// <param name="initialValue">The text of its initial value, if it has one.</param>
public sealed class DeclarationInfo(String name, IValueConverter converter, PropertyFlags flags = PropertyFlags.None, String? initialValue = null)
{
    /// <summary>Gets the name of the property.</summary>
    public String Name => name;

    /// <summary>Gets the converter of its values.</summary>
    public IValueConverter Converter => converter;

    /// <summary>Gets its flags.</summary>
    public PropertyFlags Flags => flags;

    /// <summary>Gets the text of its initial value, if it has one.</summary>
    public String? InitialValue => initialValue;
}

/// <summary>
/// Hands out the declaration info of the known properties.
/// </summary>
public class DefaultDeclarationFactory
{
    private static readonly IValueConverter Auto = Or(LengthOrPercentConverter, Keywords("auto"));
    private static readonly IValueConverter LineWidth = Or(LengthConverter, Keywords("thin", "medium", "thick"));
    private static readonly IValueConverter LineStyle = Keywords("none", "hidden", "dotted", "dashed", "solid", "double", "groove", "ridge", "inset", "outset");

    private static readonly Dictionary<String, DeclarationInfo> Known = Create(
        ("width height min-width min-height inline-size block-size min-inline-size min-block-size top right bottom left inset-block-start inset-block-end inset-inline-start inset-inline-end", Auto, "auto", PropertyFlags.None),
        ("max-width max-height max-inline-size max-block-size", Or(LengthOrPercentConverter, Keywords("none")), "none", PropertyFlags.None),
        ("margin-top margin-right margin-bottom margin-left margin-block-start margin-block-end margin-inline-start margin-inline-end", Auto, "0", PropertyFlags.None),
        ("padding-top padding-right padding-bottom padding-left padding-block-start padding-block-end padding-inline-start padding-inline-end", LengthOrPercentConverter, "0", PropertyFlags.None),
        ("scroll-margin-top scroll-margin-right scroll-margin-bottom scroll-margin-left scroll-margin-block-start scroll-margin-block-end scroll-margin-inline-start scroll-margin-inline-end", LengthConverter, "0", PropertyFlags.None),
        ("scroll-padding-top scroll-padding-right scroll-padding-bottom scroll-padding-left scroll-padding-block-start scroll-padding-block-end scroll-padding-inline-start scroll-padding-inline-end", Auto, "auto", PropertyFlags.None),
        ("margin", Auto.Many(1, 4), null, PropertyFlags.Shorthand),
        ("padding", LengthOrPercentConverter.Many(1, 4), null, PropertyFlags.Shorthand),
        ("border-top-width border-right-width border-bottom-width border-left-width border-block-start-width border-block-end-width border-inline-start-width border-inline-end-width", LineWidth, "medium", PropertyFlags.None),
        ("border-top-style border-right-style border-bottom-style border-left-style border-block-start-style border-block-end-style border-inline-start-style border-inline-end-style", LineStyle, "none", PropertyFlags.None),
        ("border-top-color border-right-color border-bottom-color border-left-color border-block-start-color border-block-end-color border-inline-start-color border-inline-end-color", CurrentColorConverter, "currentcolor", PropertyFlags.None),
        ("border-style", LineStyle.Many(1, 4), null, PropertyFlags.Shorthand),
        ("border", Or(LineWidth, LineStyle, CurrentColorConverter).Many(1, 3), null, PropertyFlags.Shorthand),
        ("border-spacing", LengthConverter.Many(1, 2), "0", PropertyFlags.Inherited),
        ("color", CurrentColorConverter, "black", PropertyFlags.Inherited),
        ("background-color", CurrentColorConverter, "transparent", PropertyFlags.None),
        ("background-image", Or(Keywords("none"), ImageConverter).FromList(), "none", PropertyFlags.None),
        ("opacity", Or(NumberConverter, PercentConverter), "1", PropertyFlags.None),
        ("z-index", Or(IntegerConverter, Keywords("auto")), "auto", PropertyFlags.None),
        ("font-size", Or(LengthOrPercentConverter, Keywords("xx-small", "x-small", "small", "medium", "large", "x-large", "xx-large", "xxx-large", "smaller", "larger")), "medium", PropertyFlags.Inherited),
        ("font-family", Or(StringConverter, IdentifierConverter.Many()).FromList(), "serif", PropertyFlags.Inherited),
        ("line-height", Or(Keywords("normal"), NumberConverter, LengthOrPercentConverter), "normal", PropertyFlags.Inherited),
        ("display", Keywords("none", "block", "inline", "inline-block", "flex", "inline-flex", "grid", "inline-grid", "flow-root", "list-item", "contents", "table", "table-row", "table-cell"), "inline", PropertyFlags.None),
        ("position", Keywords("static", "relative", "absolute", "fixed", "sticky"), "static", PropertyFlags.None),
        ("float", Keywords("none", "left", "right"), "none", PropertyFlags.None),
        ("text-align", Keywords("start", "end", "left", "right", "center", "justify", "match-parent"), "start", PropertyFlags.Inherited),
        ("vertical-align", Or(Keywords("baseline", "sub", "super", "text-top", "text-bottom", "middle", "top", "bottom"), LengthOrPercentConverter), "baseline", PropertyFlags.None),
        ("white-space", Keywords("normal", "pre", "nowrap", "pre-wrap", "pre-line", "break-spaces"), "normal", PropertyFlags.Inherited),
        ("writing-mode", Keywords("horizontal-tb", "vertical-rl", "vertical-lr", "sideways-rl", "sideways-lr"), "horizontal-tb", PropertyFlags.Inherited),
        ("direction", Keywords("ltr", CssKeywords.Rtl), "ltr", PropertyFlags.Inherited),
        ("box-sizing", Keywords("content-box", "border-box"), "content-box", PropertyFlags.None),
        ("visibility", Keywords("visible", "hidden", "collapse"), "visible", PropertyFlags.Inherited),
        ("list-style-type", Or(StringConverter, IdentifierConverter), "disc", PropertyFlags.Inherited),
        ("content", Or(Keywords("normal", "none"), Or(StringConverter, ImageConverter).Many()), "normal", PropertyFlags.None),
        ("transform", Or(Keywords("none"), TransformConverter.Many()), "none", PropertyFlags.None),
        ("object-position", PositionConverter, "50% 50%", PropertyFlags.None),
        ("box-shadow", Or(Keywords("none"), ShadowConverter.FromList()), "none", PropertyFlags.None),
        ("text-shadow", Or(Keywords("none"), ShadowConverter.FromList()), "none", PropertyFlags.Inherited),
        ("border-radius", RadiusConverter, null, PropertyFlags.Shorthand),
        ("clip", Or(ShapeConverter, Keywords("auto")), "auto", PropertyFlags.None),
        ("transition-duration animation-duration", TimeConverter.FromList(), "0s", PropertyFlags.None));

    /// <summary>
    /// Gets the info of the property: a known property with its converter, else a property of
    /// the flag Unknown whose values are any text (as a custom property "--*" takes it).
    /// </summary>
    /// <param name="propertyName">The name of the property.</param>
    public virtual DeclarationInfo Create(String propertyName) =>
        Known.TryGetValue(propertyName, out var info) ? info : new DeclarationInfo(propertyName, AnyConverter, PropertyFlags.Unknown);

    /// <summary>
    /// Gets the infos of the known properties.
    /// </summary>
    public static IEnumerable<DeclarationInfo> All => Known.Values;

    private static Dictionary<String, DeclarationInfo> Create(params (String Names, IValueConverter Converter, String? Initial, PropertyFlags Flags)[] entries) =>
        entries.SelectMany(entry => entry.Names.Split(' ').Select(name => new DeclarationInfo(name, Declared(entry.Converter), entry.Flags, entry.Initial)))
            .ToDictionary(info => info.Name, StringComparer.OrdinalIgnoreCase);
}

/// <summary>
/// The CSS services of a browsing context.
/// </summary>
public static class CssBrowsingContextExtensions
{
    /// <summary>
    /// Gets the declaration info of the property from the context's factory, or the default one.
    /// </summary>
    public static DeclarationInfo GetDeclarationInfo(this IBrowsingContext context, String propertyName) =>
        (context.GetService<DefaultDeclarationFactory>() ?? new DefaultDeclarationFactory()).Create(propertyName);

    /// <summary>
    /// Gets the first of the context's services for the resource that reads the content type.
    /// </summary>
    public static Media.IResourceService<TResource>? GetResourceService<TResource>(this IBrowsingContext context, String type) =>
        context.GetServices<Media.IResourceService<TResource>>().FirstOrDefault(m => m.SupportsType(type));
}

/// <summary>
/// Hands in a default (user agent) style sheet as a service of the context.
/// </summary>
public interface ICssDefaultStyleSheetProvider
{
    /// <summary>Gets the default sheet, if any.</summary>
    Dom.ICssStyleSheet? Default { get; }
}
