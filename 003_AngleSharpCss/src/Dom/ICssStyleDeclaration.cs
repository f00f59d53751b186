namespace AngleSharp.Css.Dom;

using AngleSharp.Css.Converters;
using AngleSharp.Css.Values;
using AngleSharp.Dom;
using System;
using System.Collections.Generic;

/// <summary>
/// A block of declarations: the style of a rule or of an element.
/// </summary>
public interface ICssStyleDeclaration : IEnumerable<ICssProperty>
{
    /// <summary>Gets or sets the serialized declarations.</summary>
    String CssText { get; set; }

    /// <summary>Gets the number of declarations.</summary>
    Int32 Length { get; }

    /// <summary>Gets the rule that holds the declarations, if any.</summary>
    ICssRule? Parent { get; }

    /// <summary>Gets the value of a declaration, empty if there is none.</summary>
    String GetPropertyValue(String propertyName);

    /// <summary>Gets the priority ("important" or empty) of a declaration.</summary>
    String GetPropertyPriority(String propertyName);

    /// <summary>Sets a declaration; a null or empty value removes it.</summary>
    void SetProperty(String propertyName, String? propertyValue, String? priority = null);

    /// <summary>Removes a declaration and returns its former value.</summary>
    String RemoveProperty(String propertyName);

    /// <summary>Gets the declaration of the name, if any.</summary>
    ICssProperty? GetProperty(String name);
}

/// <summary>
/// One declaration: a property name, its value and its priority.
/// </summary>
public interface ICssProperty
{
    /// <summary>Gets the name.</summary>
    String Name { get; }

    /// <summary>Gets or sets the value text.</summary>
    String Value { get; set; }

    /// <summary>Gets or sets whether the declaration is !important.</summary>
    Boolean IsImportant { get; set; }

    /// <summary>Gets the parsed value, or null if the text is no valid value of the property.</summary>
    ICssValue? RawValue { get; }
}

/// <summary>
/// A declaration whose value is parsed by the converter of its property.
/// </summary>
public class CssProperty : ICssProperty
{
    private readonly IValueConverter? _converter;
    private String _value = String.Empty;

    /// <summary>
    /// Creates a declaration.
    /// </summary>
    /// <param name="name">The property name.</param>
    /// <param name="converter">The parser of the property's values.</param>
    /// <param name="flags">The flags of the property.</param>
    /// <param name="value">The parsed value, if known.</param>
    /// <param name="important">Whether the declaration is !important.</param>
    public CssProperty(String name, IValueConverter? converter = null, PropertyFlags flags = PropertyFlags.None, ICssValue? value = null, Boolean important = false)
    {
        Name = name;
        Flags = flags;
        _converter = converter;
        RawValue = value;
        _value = value?.CssText ?? String.Empty;
        IsImportant = important;
    }

    /// <inheritdoc />
    public String Name { get; }

    /// <summary>
    /// Gets the flags of the property.
    /// </summary>
    public PropertyFlags Flags { get; }

    /// <inheritdoc />
    public ICssValue? RawValue { get; private set; }

    /// <inheritdoc />
    public Boolean IsImportant { get; set; }

    /// <inheritdoc />
    public String Value
    {
        get => _value;
        set
        {
            _value = value;
            RawValue = _converter?.Convert(value);
        }
    }
}

/// <summary>
/// A block of declarations of the CSSOM; the declaration model fills it with the parsed
/// properties that the Typed OM hands it.
/// </summary>
public abstract class CssStyleDeclaration
{
    /// <summary>
    /// Replaces the declaration of the property's name by the already parsed property.
    /// </summary>
    /// <param name="property">The parsed property.</param>
    public abstract void SetParsedProperty(CssProperty property);

    /// <summary>
    /// Gets the declaration of the name, if any.
    /// </summary>
    public abstract ICssProperty? GetDeclaration(String name);

    /// <summary>
    /// Gets the browsing context the declarations are parsed in, if any.
    /// </summary>
    public abstract IBrowsingContext? Context { get; }
}

/// <summary>
/// The box that caretPositionFromPoint returns.
/// </summary>
public interface ICaretPosition
{
    /// <summary>Gets the node of the caret.</summary>
    INode Node { get; }

    /// <summary>Gets the offset in the node.</summary>
    Int32 Offset { get; }
}

/// <summary>
/// A pseudo-element of an element, with its style.
/// </summary>
public interface ICssPseudoElement : IEventTarget
{
    /// <summary>Gets the type, such as "::before".</summary>
    String Type { get; }

    /// <summary>Gets the computed style.</summary>
    ICssStyleDeclaration Style { get; }
}

/// <summary>
/// The pseudo-elements of an element.
/// </summary>
public interface ICssPseudoElementList
{
    /// <summary>Gets the number of pseudo-elements.</summary>
    Int32 Length { get; }

    /// <summary>Gets the pseudo-element at the index.</summary>
    ICssPseudoElement? this[Int32 index] { get; }

    /// <summary>Gets the pseudo-element of the type.</summary>
    ICssPseudoElement? this[String type] { get; }
}

/// <summary>
/// A media query whose result is kept up to date.
/// </summary>
public interface IMediaQueryList : IEventTarget
{
    /// <summary>Gets the serialized media query.</summary>
    String MediaText { get; }

    /// <summary>Gets whether the query matches.</summary>
    Boolean IsMatched { get; }

    /// <summary>Fires when the result changes.</summary>
    event DomEventHandler Changed;
}

/// <summary>
/// The style rules that apply to a document, on a device.
/// </summary>
public interface IStyleCollection : IEnumerable<ICssStyleRule>
{
    /// <summary>Gets the device the rules are evaluated for.</summary>
    IRenderDevice Device { get; }
}

/// <summary>
/// A style rule that matched an element, as the cascade collects it.
/// </summary>
public readonly struct RuleMatch
{
}

/// <summary>
/// The concrete style rule of the style sheet model; the rule index keeps its selector
/// analysis on it.
/// </summary>
public abstract class CssStyleRule
{
    internal StyleRuleIndex.SelectorInfo? IndexInfo;
}
