namespace AngleSharp.Css.Dom;

using AngleSharp.Css.Parser;
using AngleSharp.Css.Values;
using AngleSharp.Dom;
using AngleSharp.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

/// <summary>
/// A rule of the style sheet model, as the style sheet parser builds it.
/// </summary>
public abstract class CssRule(CssRuleType type) : ICssRule
{
    /// <inheritdoc />
    public CssRuleType Type => type;

    /// <inheritdoc />
    public ICssRule? Parent { get; internal set; }

    /// <inheritdoc />
    public ICssStyleSheet? Owner { get; internal set; }

    /// <summary>
    /// Gets the serialized rule; setting it does nothing, as the CSSOM says.
    /// </summary>
    public String CssText { get => Serialize(); set { } }

    /// <summary>
    /// Serializes the rule.
    /// </summary>
    protected abstract String Serialize();

    /// <summary>
    /// Gets the parser that the rule's sheet parses with.
    /// </summary>
    internal CssParser Parser => new(Owner?.Context);

    internal static String Block(String head, IEnumerable<ICssRule> rules, String declarations = "") =>
        $"{head} {{ {String.Join(" ", rules.Select(m => m.CssText).Prepend(declarations).Where(m => m.Length > 0).Append("}"))}";
}

/// <summary>
/// The rules of a sheet or of a grouping rule.
/// </summary>
public sealed class CssRuleList : ICssRuleList
{
    internal readonly List<CssRule> Items = [];

    /// <inheritdoc />
    public ICssRule? this[Int32 index] => index >= 0 && index < Items.Count ? Items[index] : null;

    /// <inheritdoc />
    public Int32 Length => Items.Count;

    /// <inheritdoc />
    public IEnumerator<ICssRule> GetEnumerator() => Items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Parses the rule and inserts it at the index (insertRule).
    /// </summary>
    /// <exception cref="DomException">IndexSizeError for an index out of range, SyntaxError for
    /// a text that is no valid rule.</exception>
    internal Int32 Insert(CssParser parser, String rule, Int32 index, ICssStyleSheet? owner, CssRule? parent)
    {
        if (index < 0 || index > Items.Count)
        {
            throw new DomException(DomError.IndexSize);
        }

        var rules = parser.ParseRules(rule, owner, parent);

        if (rules.Count != 1)
        {
            throw new DomException(DomError.Syntax);
        }

        Items.Insert(index, rules[0]);
        return index;
    }

    /// <summary>
    /// Removes the rule at the index (deleteRule).
    /// </summary>
    /// <exception cref="DomException">IndexSizeError for an index out of range.</exception>
    internal void RemoveAt(Int32 index)
    {
        if (index < 0 || index >= Items.Count)
        {
            throw new DomException(DomError.IndexSize);
        }

        Items.RemoveAt(index);
    }
}

/// <summary>
/// A rule with child rules.
/// </summary>
public abstract class CssGroupingRule(CssRuleType type) : CssRule(type), ICssGroupingRule
{
    /// <summary>Gets the child rules.</summary>
    public CssRuleList Rules { get; } = new();

    ICssRuleList ICssGroupingRule.Rules => Rules;

    /// <inheritdoc />
    public Int32 Insert(String rule, Int32 index) => Rules.Insert(Parser, rule, index, Owner, this);

    /// <inheritdoc />
    public void RemoveAt(Int32 index) => Rules.RemoveAt(index);
}

/// <summary>
/// A style rule: a selector, its declarations and its nested rules.
/// </summary>
public sealed class CssStyleRule : CssGroupingRule, ICssStyleRule
{
    internal StyleRuleIndex.SelectorInfo? IndexInfo;
    private String _selectorText = String.Empty;

    internal CssStyleRule() : base(CssRuleType.Style) => Style = new CssStyleDeclaration(null, this);

    /// <inheritdoc />
    public String SelectorText
    {
        get => Selector?.Text ?? _selectorText;
        set
        {
            if (Parser.ParseSelector(value, Parent as CssStyleRule) is { } selector)
            {
                _selectorText = value;
                Selector = selector;
                IndexInfo = null;
            }
        }
    }

    /// <inheritdoc />
    public ISelector? Selector { get; internal set; }

    /// <summary>Gets the declarations.</summary>
    public CssStyleDeclaration Style { get; internal set; }

    ICssStyleDeclaration ICssStyleRule.Style => Style;

    ICssRuleList ICssStyleRule.Rules => Rules;

    /// <summary>
    /// Matches the element against the selector, within the scoping roots of an enclosing
    /// @scope rule if there is one.
    /// </summary>
    /// <returns>True if the element matches; the specificity is then that of the match.</returns>
    public Boolean TryMatch(IElement element, IElement? scope, out Priority specificity)
    {
        specificity = Selector?.Specificity ?? Priority.Zero;
        var root = element.Owner?.DocumentElement;

        if (Selector is null)
        {
            return false;
        }

        for (var rule = Parent; rule is not null; rule = rule.Parent)
        {
            if (rule is CssScopeRule scopeRule)
            {
                scope = scopeRule.GetRoots(element).FirstOrDefault(m => Selector.Match(element, m));
                specificity = scope is null ? specificity : GetSpecificity(element, scope);
                return scope is not null;
            }
        }

        scope ??= root ?? element;
        var matches = Selector.Match(element, scope);
        specificity = matches ? GetSpecificity(element, scope) : specificity;
        return matches;
    }

    /// <summary>
    /// Gives the specificity of a match: a selector list is ranked by the selectors in it that
    /// match, not by its highest.
    /// </summary>
    private Priority GetSpecificity(IElement element, IElement scope) =>
        Selector is ListSelector list ? list.GetSpecificity(element, scope) : Selector!.Specificity;

    internal void SetSelector(String text, ISelector selector)
    {
        _selectorText = text;
        Selector = selector;
    }

    /// <inheritdoc />
    protected override String Serialize() => Block(SelectorText, Rules, Style.CssText);
}

/// <summary>
/// @media: rules that apply while the media list matches the device.
/// </summary>
public sealed class CssMediaRule : CssGroupingRule, ICssMediaRule
{
    internal CssMediaRule(MediaList media) : base(CssRuleType.Media) => Media = media;

    /// <summary>Gets the media.</summary>
    public MediaList Media { get; }

    IMediaList ICssMediaRule.Media => Media;

    /// <inheritdoc />
    public String ConditionText { get => Media.MediaText; set => Media.MediaText = value; }

    /// <inheritdoc />
    protected override String Serialize() => Block("@media " + ConditionText, Rules);
}

/// <summary>
/// @supports: rules that apply while the condition holds.
/// </summary>
public sealed class CssSupportsRule : CssGroupingRule, ICssSupportsRule
{
    internal CssSupportsRule(String condition) : base(CssRuleType.Supports) => ConditionText = condition;

    /// <inheritdoc />
    public String ConditionText { get; set; }

    /// <inheritdoc />
    protected override String Serialize() => Block("@supports " + ConditionText, Rules);
}

/// <summary>
/// @document: rules that apply to the documents whose address one of the functions matches.
/// </summary>
public sealed class CssDocumentRule : CssGroupingRule, ICssDocumentRule
{
    internal CssDocumentRule(DocumentFunctions functions) : base(CssRuleType.Document) => Functions = functions;

    /// <summary>Gets the functions.</summary>
    public IDocumentFunctions Functions { get; }

    /// <inheritdoc />
    public String ConditionText { get => Functions.ToCss(); set { } }

    /// <summary>
    /// Tests whether one of the functions matches the address.
    /// </summary>
    public Boolean Matches(Url url) => Functions.Any(m => m.Matches(url));

    /// <inheritdoc />
    protected override String Serialize() => Block("@document " + ConditionText, Rules);
}

/// <summary>
/// @layer, as a block of rules or as a statement that names layers.
/// </summary>
public sealed class CssLayerRule : CssGroupingRule, ICssLayerRule
{
    internal CssLayerRule(String name, Boolean statement) : base(CssRuleType.Layer) => (Name, IsStatement) = (name, statement);

    /// <inheritdoc />
    public String Name { get; }

    /// <inheritdoc />
    public Boolean IsStatement { get; }

    /// <inheritdoc />
    protected override String Serialize() =>
        IsStatement ? $"@layer {Name};" : Block(Name.Length > 0 ? "@layer " + Name : "@layer", Rules);
}

/// <summary>
/// @scope: rules whose selectors match within the subtrees of the scoping roots, down to the
/// scoping limits.
/// </summary>
public sealed class CssScopeRule : CssGroupingRule, ICssScopeRule
{
    internal CssScopeRule(String text, ISelector? start, ISelector? end) : base(CssRuleType.Scope) =>
        (ScopeText, Start, End) = (text, start, end);

    /// <inheritdoc />
    public String ScopeText { get; set; }

    /// <summary>Gets the selector of the scoping roots; null for the parent of the owner node.</summary>
    public ISelector? Start { get; }

    /// <summary>Gets the selector of the scoping limits, if any.</summary>
    public ISelector? End { get; }

    /// <summary>
    /// Gets the scoping roots that hold the element: its inclusive ancestors that match the
    /// start and have no limit between them and the element.
    /// </summary>
    internal IEnumerable<IElement> GetRoots(IElement element)
    {
        var owner = (Owner as CssStyleSheet)?.OwnerNode?.ParentElement;

        for (var root = element; root is not null; root = root.ParentElement)
        {
            if (Start is null ? root == owner : Start.Match(root, root))
            {
                var limited = false;

                for (var m = element; End is not null && m != root && m is not null; m = m.ParentElement)
                {
                    limited = limited || End.Match(m, root);
                }

                if (!limited)
                {
                    yield return root;
                }
            }
        }
    }

    /// <inheritdoc />
    protected override String Serialize() => Block(ScopeText.Length > 0 ? "@scope " + ScopeText : "@scope", Rules);
}

/// <summary>
/// @property: the registration of a custom property by a sheet.
/// </summary>
public sealed class CssPropertyRule : CssRule, ICssPropertyRule
{
    private readonly CssStyleDeclaration _descriptors = new();

    internal CssPropertyRule(String name, String block) : base(CssRuleType.Property)
    {
        Name = name;

        // The descriptors are kept as they are written: the declaration model knows no
        // descriptor names.
        foreach (var part in block.Split(';'))
        {
            var colon = part.IndexOf(':');

            if (colon > 0)
            {
                _descriptors.AddProperty(new CssProperty(part[..colon].Trim().ToLowerInvariant(), null, PropertyFlags.None, new CssAnyValue(part[(colon + 1)..].Trim())));
            }
        }
    }

    /// <inheritdoc />
    public String Name { get; }

    /// <inheritdoc />
    public String Syntax => GetPropertyValue("syntax").Trim('"', '\'');

    /// <inheritdoc />
    public Boolean Inherits => GetPropertyValue("inherits").Isi("true");

    /// <inheritdoc />
    public String? InitialValue => _descriptors.GetProperty("initial-value")?.Value;

    /// <inheritdoc />
    public Int32 Length => _descriptors.Length;

    /// <inheritdoc />
    public String GetPropertyValue(String propertyName) => _descriptors.GetProperty(propertyName)?.Value ?? String.Empty;

    /// <inheritdoc />
    public String GetPropertyPriority(String propertyName) => String.Empty;

    /// <inheritdoc />
    public void SetProperty(String propertyName, String propertyValue, String? priority = null)
    {
        RemoveProperty(propertyName);
        _descriptors.AddProperty(new CssProperty(propertyName, null, PropertyFlags.None, new CssAnyValue(propertyValue)));
    }

    /// <inheritdoc />
    public String RemoveProperty(String propertyName) =>
        _descriptors.GetProperty(propertyName) is { } property ? RemoveDescriptor(property) : String.Empty;

    /// <summary>
    /// Creates the registration of the rule's descriptors, or null if they are invalid.
    /// </summary>
    internal CssPropertyRegistration? CreateRegistration() =>
        CssPropertyRegistration.IsCustomPropertyName(Name) && _descriptors.GetProperty("inherits") is not null &&
        CssPropertySyntax.Parse(Syntax) is { } syntax
            ? CssPropertyRegistration.Create(Name, syntax, Inherits, InitialValue, CssPropertyRegistrationOrigin.Rule)
            : null;

    /// <inheritdoc />
    protected override String Serialize() => Block("@property " + Name, [], _descriptors.CssText);

    private String RemoveDescriptor(ICssProperty property)
    {
        _descriptors.RemoveProperty(property);
        return property.Value;
    }
}

/// <summary>
/// @keyframes: the keyframes of an animation.
/// </summary>
public sealed class CssKeyframesRule : CssRule, ICssKeyframesRule
{
    internal CssKeyframesRule(String name) : base(CssRuleType.Keyframes) => Name = name;

    /// <inheritdoc />
    public String Name { get; set; }

    /// <summary>Gets the keyframes.</summary>
    public CssRuleList Rules { get; } = new();

    ICssRuleList ICssKeyframesRule.Rules => Rules;

    /// <inheritdoc />
    public void Add(String rule)
    {
        if (Parser.ParseKeyframe(rule, this) is { } keyframe)
        {
            Rules.Items.Add(keyframe);
        }
    }

    /// <inheritdoc />
    public void Remove(String key)
    {
        if (Find(key) is CssKeyframeRule keyframe)
        {
            Rules.Items.Remove(keyframe);
        }
    }

    /// <inheritdoc />
    public ICssKeyframeRule? Find(String key) =>
        CssParser.ParseKeyframeSelector(key)?.Text is { } text ? Rules.Items.OfType<CssKeyframeRule>().LastOrDefault(m => m.KeyText == text) : null;

    /// <inheritdoc />
    protected override String Serialize() => Block("@keyframes " + Name, Rules);
}

/// <summary>
/// A keyframe of @keyframes: its stops and its declarations.
/// </summary>
public sealed class CssKeyframeRule : CssRule, ICssKeyframeRule
{
    internal CssKeyframeRule(IKeyframeSelector key) : base(CssRuleType.Keyframe)
    {
        Key = key;
        Style = new CssStyleDeclaration(null, this);
    }

    /// <summary>Gets the stops.</summary>
    public IKeyframeSelector Key { get; private set; }

    /// <inheritdoc />
    public String KeyText
    {
        get => Key.Text;
        set => Key = CssParser.ParseKeyframeSelector(value) ?? Key;
    }

    /// <summary>Gets the declarations.</summary>
    public CssStyleDeclaration Style { get; internal set; }

    ICssStyleDeclaration ICssKeyframeRule.Style => Style;

    /// <inheritdoc />
    protected override String Serialize() => Block(KeyText, [], Style.CssText);
}

/// <summary>
/// A CSS style sheet: constructed by script (new CSSStyleSheet(options)), or the sheet of a
/// style element.
/// </summary>
public class CssStyleSheet : ICssStyleSheet
{
    private readonly IBrowsingContext? _context;
    private readonly Boolean _constructed;

    /// <summary>
    /// Creates a constructed style sheet.
    /// </summary>
    /// <param name="window">The window the sheet is constructed in.</param>
    /// <param name="baseUrl">The base address of relative addresses in the sheet.</param>
    /// <param name="media">The media text.</param>
    /// <param name="disabled">Whether the sheet is disabled.</param>
    public CssStyleSheet(IWindow? window, String? baseUrl, String? media, Boolean disabled)
        : this(window?.Document.Context, null, media)
    {
        Window = window;
        BaseUrl = baseUrl;
        IsDisabled = disabled;
        _constructed = true;
    }

    internal CssStyleSheet(IBrowsingContext? context, IElement? owner, String? media)
    {
        _context = context;
        OwnerNode = owner;
        Media = new MediaList(context);
        Media.SetMediaText(media ?? String.Empty, false);
    }

    /// <summary>Gets the window the sheet is constructed in.</summary>
    public IWindow? Window { get; }

    /// <summary>Gets the base address.</summary>
    public String? BaseUrl { get; }

    /// <summary>Gets the media text.</summary>
    public String MediaText => Media.MediaText;

    /// <inheritdoc />
    public String Type => "text/css";

    /// <inheritdoc />
    public String? Href => null;

    /// <inheritdoc />
    public IElement? OwnerNode { get; }

    /// <inheritdoc />
    public String? Title => OwnerNode?.GetAttribute("title");

    /// <summary>Gets the media.</summary>
    public MediaList Media { get; }

    IMediaList IStyleSheet.Media => Media;

    /// <inheritdoc />
    public Boolean IsDisabled { get; set; }

    /// <inheritdoc />
    public ICssRule? OwnerRule => null;

    /// <summary>Gets the rules.</summary>
    public CssRuleList Rules { get; } = new();

    ICssRuleList ICssStyleSheet.Rules => Rules;

    /// <inheritdoc />
    public ICssStyleSheet? Parent => null;

    /// <inheritdoc />
    public IBrowsingContext? Context => _context;

    /// <inheritdoc />
    public Int32 Insert(String rule, Int32 index) => Rules.Insert(new CssParser(_context), rule, index, this, null);

    /// <inheritdoc />
    public void RemoveAt(Int32 index) => Rules.RemoveAt(index);

    /// <inheritdoc />
    public void ReplaceSync(String text)
    {
        if (!_constructed)
        {
            throw new DomException("NotAllowedError");
        }

        Rules.Items.Clear();
        Rules.Items.AddRange(new CssParser(_context).ParseRules(text, this, null));
    }

    /// <inheritdoc />
    public Task<ICssStyleSheet> Replace(String text)
    {
        if (!_constructed)
        {
            return Task.FromException<ICssStyleSheet>(new DomException("NotAllowedError"));
        }

        ReplaceSync(text);
        return Task.FromResult<ICssStyleSheet>(this);
    }
}
