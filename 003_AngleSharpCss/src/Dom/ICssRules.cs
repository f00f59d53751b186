namespace AngleSharp.Css.Dom;

using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// The types of CSS rules, with the numbers of the CSSRule constants.
/// </summary>
public enum CssRuleType : UInt16
{
    /// <summary>An unknown rule.</summary>
    Unknown = 0,
    /// <summary>A style rule.</summary>
    Style = 1,
    /// <summary>@charset.</summary>
    Charset = 2,
    /// <summary>@import.</summary>
    Import = 3,
    /// <summary>@media.</summary>
    Media = 4,
    /// <summary>@font-face.</summary>
    FontFace = 5,
    /// <summary>@page.</summary>
    Page = 6,
    /// <summary>@keyframes.</summary>
    Keyframes = 7,
    /// <summary>A keyframe of @keyframes.</summary>
    Keyframe = 8,
    /// <summary>A margin rule of @page.</summary>
    Margin = 9,
    /// <summary>@namespace.</summary>
    Namespace = 10,
    /// <summary>@counter-style.</summary>
    CounterStyle = 11,
    /// <summary>@supports.</summary>
    Supports = 12,
    /// <summary>@document.</summary>
    Document = 13,
    /// <summary>@font-feature-values.</summary>
    FontFeatureValues = 14,
    /// <summary>@viewport.</summary>
    Viewport = 15,
    /// <summary>@region-style.</summary>
    RegionStyle = 16,
    /// <summary>@container.</summary>
    Container = 17,
    /// <summary>@layer.</summary>
    Layer = 18,
    /// <summary>@scope.</summary>
    Scope = 19,
    /// <summary>@property.</summary>
    Property = 20,
    /// <summary>@starting-style.</summary>
    StartingStyle = 21,
    /// <summary>@view-transition.</summary>
    ViewTransition = 22,
    /// <summary>@position-try.</summary>
    PositionTry = 23,
    /// <summary>@font-palette-values.</summary>
    FontPaletteValues = 24,
    /// <summary>@color-profile.</summary>
    ColorProfile = 25,
    /// <summary>A comment.</summary>
    Comment = 64,
}

/// <summary>A CSS rule.</summary>
public interface ICssRule
{
    /// <summary>Gets the type of the rule.</summary>
    CssRuleType Type { get; }

    /// <summary>Gets or sets the serialized rule.</summary>
    String CssText { get; set; }

    /// <summary>Gets the rule that contains this rule, if any.</summary>
    ICssRule? Parent { get; }

    /// <summary>Gets the sheet that contains this rule, if any.</summary>
    ICssStyleSheet? Owner { get; }
}

/// <summary>An ordered list of rules.</summary>
public interface ICssRuleList : IEnumerable<ICssRule>
{
    /// <summary>Gets the rule at the index, or null.</summary>
    ICssRule? this[Int32 index] { get; }

    /// <summary>Gets the number of rules.</summary>
    Int32 Length { get; }
}

/// <summary>A CSS style sheet.</summary>
public interface ICssStyleSheet : IStyleSheet
{
    /// <summary>Gets the @import rule that brought the sheet in, if any.</summary>
    ICssRule? OwnerRule { get; }

    /// <summary>Gets the rules of the sheet.</summary>
    ICssRuleList Rules { get; }

    /// <summary>Gets the sheet that imports this sheet, if any.</summary>
    ICssStyleSheet? Parent { get; }

    /// <summary>Gets the browsing context of the sheet, if any.</summary>
    IBrowsingContext? Context { get; }

    /// <summary>Inserts a rule at the index and returns the index.</summary>
    Int32 Insert(String rule, Int32 index);

    /// <summary>Removes the rule at the index.</summary>
    void RemoveAt(Int32 index);

    /// <summary>Replaces the rules by those of the text.</summary>
    void ReplaceSync(String text);

    /// <summary>Replaces the rules by those of the text, and returns the sheet when done.</summary>
    Task<ICssStyleSheet> Replace(String text);
}

/// <summary>A rule with child rules.</summary>
public interface ICssGroupingRule : ICssRule
{
    /// <summary>Gets the child rules.</summary>
    ICssRuleList Rules { get; }

    /// <summary>Inserts a child rule at the index and returns the index.</summary>
    Int32 Insert(String rule, Int32 index);

    /// <summary>Removes the child rule at the index.</summary>
    void RemoveAt(Int32 index);
}

/// <summary>A grouping rule with a condition (@media, @supports, @container, @document).</summary>
public interface ICssConditionRule : ICssGroupingRule
{
    /// <summary>Gets or sets the condition.</summary>
    String ConditionText { get; set; }
}

/// <summary>The declarations shared by several at-rules.</summary>
public interface ICssDeclarationRule : ICssRule
{
    /// <summary>Gets the number of declarations.</summary>
    Int32 Length { get; }

    /// <summary>Gets the value of a declaration.</summary>
    String GetPropertyValue(String propertyName);

    /// <summary>Gets the priority ("important" or empty) of a declaration.</summary>
    String GetPropertyPriority(String propertyName);

    /// <summary>Sets a declaration.</summary>
    void SetProperty(String propertyName, String propertyValue, String? priority = null);

    /// <summary>Removes a declaration and returns its former value.</summary>
    String RemoveProperty(String propertyName);
}

/// <summary>A style rule: a selector and its declarations.</summary>
public interface ICssStyleRule : ICssRule
{
    /// <summary>Gets or sets the selector text.</summary>
    String SelectorText { get; set; }

    /// <summary>Gets the declarations.</summary>
    ICssStyleDeclaration Style { get; }

    /// <summary>Gets the nested rules.</summary>
    ICssRuleList Rules { get; }

    /// <summary>Gets the selector, or null if it is invalid.</summary>
    ISelector? Selector { get; }
}

/// <summary>@charset.</summary>
public interface ICssCharsetRule : ICssRule
{
    /// <summary>Gets or sets the encoding.</summary>
    String CharacterSet { get; set; }
}

/// <summary>@color-profile.</summary>
public interface ICssColorProfileRule : ICssDeclarationRule
{
    /// <summary>Gets the name.</summary>
    String Name { get; }
}

/// <summary>@container.</summary>
public interface ICssContainerRule : ICssConditionRule
{
    /// <summary>Gets the container name.</summary>
    String ContainerName { get; }

    /// <summary>Gets the container query.</summary>
    String ContainerQuery { get; }
}

/// <summary>@counter-style.</summary>
public interface ICssCounterStyleRule : ICssRule
{
    /// <summary>Gets or sets the name.</summary>
    String Name { get; set; }
    /// <summary>Gets or sets the system descriptor.</summary>
    String System { get; set; }
    /// <summary>Gets or sets the symbols descriptor.</summary>
    String Symbols { get; set; }
    /// <summary>Gets or sets the additive-symbols descriptor.</summary>
    String AdditiveSymbols { get; set; }
    /// <summary>Gets or sets the negative descriptor.</summary>
    String Negative { get; set; }
    /// <summary>Gets or sets the prefix descriptor.</summary>
    String Prefix { get; set; }
    /// <summary>Gets or sets the suffix descriptor.</summary>
    String Suffix { get; set; }
    /// <summary>Gets or sets the range descriptor.</summary>
    String Range { get; set; }
    /// <summary>Gets or sets the pad descriptor.</summary>
    String Pad { get; set; }
    /// <summary>Gets or sets the speak-as descriptor.</summary>
    String SpeakAs { get; set; }
    /// <summary>Gets or sets the fallback descriptor.</summary>
    String Fallback { get; set; }
}

/// <summary>@document.</summary>
public interface ICssDocumentRule : ICssConditionRule
{
}

/// <summary>@font-face.</summary>
public interface ICssFontFaceRule : ICssDeclarationRule
{
    /// <summary>Gets or sets font-family.</summary>
    String Family { get; set; }
    /// <summary>Gets or sets src.</summary>
    String Source { get; set; }
    /// <summary>Gets or sets font-style.</summary>
    String Style { get; set; }
    /// <summary>Gets or sets font-weight.</summary>
    String Weight { get; set; }
    /// <summary>Gets or sets font-stretch.</summary>
    String Stretch { get; set; }
    /// <summary>Gets or sets unicode-range.</summary>
    String Range { get; set; }
    /// <summary>Gets or sets font-variant.</summary>
    String Variant { get; set; }
    /// <summary>Gets or sets font-feature-settings.</summary>
    String Features { get; set; }
}

/// <summary>@font-feature-values.</summary>
public interface ICssFontFeatureValuesRule : ICssRule
{
    /// <summary>Gets or sets the font family.</summary>
    String Family { get; set; }
}

/// <summary>@font-palette-values.</summary>
public interface ICssFontPaletteValuesRule : ICssDeclarationRule
{
    /// <summary>Gets the name.</summary>
    String Name { get; }
}

/// <summary>@import.</summary>
public interface ICssImportRule : ICssRule
{
    /// <summary>Gets the address.</summary>
    String Href { get; }

    /// <summary>Gets the media.</summary>
    IMediaList Media { get; }

    /// <summary>Gets the imported sheet.</summary>
    ICssStyleSheet? Sheet { get; }
}

/// <summary>A keyframe of @keyframes.</summary>
public interface ICssKeyframeRule : ICssRule
{
    /// <summary>Gets or sets the key text, such as "0%, 50%".</summary>
    String KeyText { get; set; }

    /// <summary>Gets the declarations.</summary>
    ICssStyleDeclaration Style { get; }
}

/// <summary>@keyframes.</summary>
public interface ICssKeyframesRule : ICssRule
{
    /// <summary>Gets or sets the name.</summary>
    String Name { get; set; }

    /// <summary>Gets the keyframes.</summary>
    ICssRuleList Rules { get; }

    /// <summary>Appends a keyframe.</summary>
    void Add(String rule);

    /// <summary>Removes the keyframe of the key.</summary>
    void Remove(String key);

    /// <summary>Finds the keyframe of the key.</summary>
    ICssKeyframeRule? Find(String key);
}

/// <summary>@layer, as a block or as a statement.</summary>
public interface ICssLayerRule : ICssGroupingRule
{
    /// <summary>Gets the name.</summary>
    String Name { get; }

    /// <summary>Gets whether the rule is a statement without a block.</summary>
    Boolean IsStatement { get; }
}

/// <summary>A margin rule of @page.</summary>
public interface ICssMarginRule : ICssRule
{
    /// <summary>Gets the name.</summary>
    String Name { get; }

    /// <summary>Gets the declarations.</summary>
    ICssStyleDeclaration Style { get; }
}

/// <summary>@media.</summary>
public interface ICssMediaRule : ICssConditionRule
{
    /// <summary>Gets the media.</summary>
    IMediaList Media { get; }
}

/// <summary>@namespace.</summary>
public interface ICssNamespaceRule : ICssRule
{
    /// <summary>Gets or sets the namespace.</summary>
    String NamespaceUri { get; set; }

    /// <summary>Gets or sets the prefix.</summary>
    String Prefix { get; set; }
}

/// <summary>@page.</summary>
public interface ICssPageRule : ICssRule
{
    /// <summary>Gets or sets the selector text.</summary>
    String SelectorText { get; set; }

    /// <summary>Gets the declarations.</summary>
    ICssStyleDeclaration Style { get; }
}

/// <summary>@position-try.</summary>
public interface ICssPositionTryRule : ICssRule
{
    /// <summary>Gets the name.</summary>
    String Name { get; }

    /// <summary>Gets the declarations.</summary>
    ICssStyleDeclaration Style { get; }
}

/// <summary>@property.</summary>
public interface ICssPropertyRule : ICssDeclarationRule
{
    /// <summary>Gets the name.</summary>
    String Name { get; }

    /// <summary>Gets the syntax.</summary>
    String Syntax { get; }

    /// <summary>Gets whether the property inherits.</summary>
    Boolean Inherits { get; }

    /// <summary>Gets the initial value.</summary>
    String? InitialValue { get; }
}

/// <summary>@scope.</summary>
public interface ICssScopeRule : ICssGroupingRule
{
    /// <summary>Gets or sets the scope prelude.</summary>
    String ScopeText { get; set; }
}

/// <summary>@starting-style.</summary>
public interface ICssStartingStyleRule : ICssGroupingRule
{
}

/// <summary>@supports.</summary>
public interface ICssSupportsRule : ICssConditionRule
{
}

/// <summary>@view-transition.</summary>
public interface ICssViewTransitionRule : ICssDeclarationRule
{
}
