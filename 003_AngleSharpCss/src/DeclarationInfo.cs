namespace AngleSharp.Css;

using AngleSharp.Css.Converters;
using System;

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
/// What the declaration model knows of a property: its flags and the converter of its values.
/// </summary>
/// <param name="name">The name of the property.</param>
/// <param name="converter">The converter of its values.</param>
/// <param name="flags">Its flags.</param>
public sealed class DeclarationInfo(String name, IValueConverter converter, PropertyFlags flags = PropertyFlags.None)
{
    /// <summary>Gets the name of the property.</summary>
    public String Name => name;

    /// <summary>Gets the converter of its values.</summary>
    public IValueConverter Converter => converter;

    /// <summary>Gets its flags.</summary>
    public PropertyFlags Flags => flags;
}

/// <summary>
/// Hands out the declaration info of the known properties.
/// </summary>
public class DefaultDeclarationFactory
{
    /// <summary>
    /// Gets the info of the property. Not written yet: the table of properties comes with the
    /// declaration model, which has not been brought into the build.
    /// </summary>
    /// <param name="propertyName">The name of the property.</param>
    public virtual DeclarationInfo Create(String propertyName) =>
        throw new NotSupportedException($"The declaration of '{propertyName}' is not known yet.");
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
}

/// <summary>
/// Hands in a default (user agent) style sheet as a service of the context.
/// </summary>
public interface ICssDefaultStyleSheetProvider
{
    /// <summary>Gets the default sheet, if any.</summary>
    Dom.ICssStyleSheet? Default { get; }
}
