namespace AngleSharp.Css.Dom;

using AngleSharp.Css.Converters;
using AngleSharp.Css.Parser;
using AngleSharp.Css.TypedOm;
using AngleSharp.Css.Values;
using AngleSharp.Dom;
using AngleSharp.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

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
/// A block of declarations of the CSSOM: the style of a rule or of an element, parsed with the
/// declaration info of the browsing context.
/// </summary>
/// <param name="context">The browsing context the declarations are parsed in, if any.</param>
/// <param name="parent">The rule that holds the declarations, if any.</param>
public class CssStyleDeclaration(IBrowsingContext? context = null, ICssRule? parent = null) : ICssStyleDeclaration
{
    private readonly List<CssProperty> _declarations = [];

    /// <summary>
    /// Gets the browsing context the declarations are parsed in, if any.
    /// </summary>
    public IBrowsingContext? Context => context;

    /// <inheritdoc />
    public ICssRule? Parent => parent;

    /// <inheritdoc />
    public Int32 Length => Declarations.Count;

    /// <inheritdoc />
    public String CssText
    {
        get => Serialize(Declarations);
        set
        {
            Declarations.Clear();
            Parse(value);
            OnChanged();
        }
    }

    private List<CssProperty> Declarations
    {
        get
        {
            OnReading();
            return _declarations;
        }
    }

    /// <inheritdoc />
    public String GetPropertyValue(String propertyName) => GetDeclaration(propertyName)?.Value ?? String.Empty;

    /// <inheritdoc />
    public String GetPropertyPriority(String propertyName) =>
        GetDeclaration(propertyName)?.IsImportant == true ? CssKeywords.Important : String.Empty;

    /// <inheritdoc />
    public void SetProperty(String propertyName, String? propertyValue, String? priority = null)
    {
        if (String.IsNullOrEmpty(propertyValue))
        {
            RemoveProperty(propertyName);
        }
        else if ((String.IsNullOrEmpty(priority) || priority.Isi(CssKeywords.Important)) &&
            CreateProperty(propertyName, propertyValue, !String.IsNullOrEmpty(priority)) is { } property)
        {
            SetParsedProperty(property);
        }
    }

    /// <inheritdoc />
    public String RemoveProperty(String propertyName)
    {
        var property = GetDeclaration(propertyName);

        if (property is null)
        {
            return String.Empty;
        }

        RemoveProperty(property);
        return property.Value;
    }

    /// <inheritdoc />
    public ICssProperty? GetProperty(String name) => GetDeclaration(name);

    /// <summary>
    /// Gets the declaration of the name, if any.
    /// </summary>
    public ICssProperty? GetDeclaration(String name)
    {
        var normalized = TypedOmProperties.Normalize(name);
        return Declarations.Find(m => m.Name.Is(normalized));
    }

    /// <summary>
    /// Gets the declarations in their order.
    /// </summary>
    public IReadOnlyList<ICssProperty> GetLocalDeclarations() => Declarations;

    /// <summary>
    /// Appends the declaration.
    /// </summary>
    public void AddProperty(CssProperty property)
    {
        Declarations.Add(property);
        OnChanged();
    }

    /// <summary>
    /// Removes the declaration.
    /// </summary>
    public void RemoveProperty(ICssProperty property)
    {
        if (property is CssProperty declaration && Declarations.Remove(declaration))
        {
            OnChanged();
        }
    }

    /// <summary>
    /// Replaces the declaration of the property's name by the already parsed property, or
    /// appends it.
    /// </summary>
    /// <param name="property">The parsed property.</param>
    public void SetParsedProperty(CssProperty property)
    {
        var index = Declarations.FindIndex(m => m.Name.Is(property.Name));

        if (index < 0)
        {
            _declarations.Add(property);
        }
        else
        {
            _declarations[index] = property;
        }

        OnChanged();
    }

    /// <summary>
    /// Gets a copy of the declarations in which every known property that is not declared has
    /// its initial value, as script sees a computed style.
    /// </summary>
    public CssStyleDeclaration WithInitialValues()
    {
        var result = new CssStyleDeclaration(context, parent);
        result._declarations.AddRange(Declarations);

        foreach (var info in DefaultDeclarationFactory.All)
        {
            if (info.InitialValue is not null && result._declarations.TrueForAll(m => !m.Name.Is(info.Name)) &&
                result.CreateProperty(info.Name, info.InitialValue, false) is { } property)
            {
                result._declarations.Add(property);
            }
        }

        return result;
    }

    /// <inheritdoc />
    public IEnumerator<ICssProperty> GetEnumerator() => Declarations.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Called before the declarations are read; an element's inline style reads its style
    /// attribute again here.
    /// </summary>
    protected virtual void OnReading()
    {
    }

    /// <summary>
    /// Called after the declarations changed; an element's inline style writes its style
    /// attribute here.
    /// </summary>
    protected virtual void OnChanged()
    {
    }

    /// <summary>
    /// Replaces the declarations by those of the text, without telling of the change.
    /// </summary>
    protected void Reset(String text)
    {
        _declarations.Clear();
        Parse(text);
    }

    /// <summary>
    /// Gets the text of the declarations as they are, without reading them again.
    /// </summary>
    protected String Serialize() => Serialize(_declarations);

    private static String Serialize(List<CssProperty> declarations) => String.Join(" ", declarations.Select(m =>
        $"{m.Name}: {m.Value}{(m.IsImportant ? " !" + CssKeywords.Important : String.Empty)};"));

    /// <summary>
    /// Adds the valid declarations of the text ("name: value [!important]" separated by
    /// semicolons outside of brackets and strings), without its comments; invalid ones are
    /// dropped.
    /// </summary>
    private void Parse(String text)
    {
        text = CssParser.DropComments(text);
        var start = 0;
        var depth = 0;
        var quote = '\0';

        for (var i = 0; i <= text.Length; i++)
        {
            var c = i < text.Length ? text[i] : ';';

            if (quote != '\0')
            {
                quote = c == quote ? '\0' : quote;
                i += c == '\\' ? 1 : 0;
            }
            else if (c is '"' or '\'')
            {
                quote = c;
            }
            else if (c is '(' or '[' or '{')
            {
                depth++;
            }
            else if (c is ')' or ']' or '}')
            {
                depth--;
            }
            else if (c == ';' && depth <= 0)
            {
                var declaration = text.Substring(start, Math.Min(i, text.Length) - start);
                var colon = declaration.IndexOf(':');
                start = i + 1;
                depth = 0;

                if (colon > 0)
                {
                    var value = declaration.Substring(colon + 1).Trim();
                    var bang = value.LastIndexOf('!');
                    var important = bang >= 0 && value.Substring(bang + 1).Trim().Isi(CssKeywords.Important);
                    var property = CreateProperty(declaration.Substring(0, colon).Trim(), important ? value.Substring(0, bang).Trim() : value, important);

                    if (property is not null && (important || !_declarations.Any(m => m.IsImportant && m.Name.Is(property.Name))))
                    {
                        // A later declaration of the same name takes the place of the earlier one,
                        // unless only the earlier one is important.
                        _declarations.RemoveAll(m => m.Name.Is(property.Name));
                        _declarations.Add(property);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parses the value of the property, or gives null if the property is not known or the
    /// value does not fit it.
    /// </summary>
    private CssProperty? CreateProperty(String name, String value, Boolean important)
    {
        name = TypedOmProperties.Normalize(name);
        var info = context?.GetDeclarationInfo(name) ?? Factory.Create(name);

        if (info.Flags == PropertyFlags.Unknown && !TypedOmProperties.IsCustom(name))
        {
            return null;
        }

        var property = new CssProperty(name, info.Converter, info.Flags) { Value = value.Trim(), IsImportant = important };
        return property.RawValue is null ? null : property;
    }

    private static readonly DefaultDeclarationFactory Factory = new();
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
/// <param name="Rule">The rule.</param>
/// <param name="Index">The position of the rule in the style collection.</param>
/// <param name="Specificity">The specificity it matched with.</param>
public readonly record struct RuleMatch(CssStyleRule Rule, Int32 Index, Priority Specificity);
