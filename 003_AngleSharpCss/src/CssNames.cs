namespace AngleSharp.Css;

using System;

/// <summary>
/// The names of CSS properties that the code looks up.
/// </summary>
public static class PropertyNames
{
    /// <summary>content</summary>
    public const String Content = "content";
}

/// <summary>
/// The names of CSS functions.
/// </summary>
public static class FunctionNames
{
    /// <summary>min</summary>
    public const String Min = "min";
    /// <summary>max</summary>
    public const String Max = "max";
    /// <summary>clamp</summary>
    public const String Clamp = "clamp";
    /// <summary>calc</summary>
    public const String Calc = "calc";
    /// <summary>skewX</summary>
    public const String SkewX = "skewX";
    /// <summary>skewY</summary>
    public const String SkewY = "skewY";
    /// <summary>var</summary>
    public const String Var = "var";
    /// <summary>env</summary>
    public const String Env = "env";
    /// <summary>attr</summary>
    public const String Attr = "attr";

    /// <summary>url</summary>
    public const String Url = "url";
}

/// <summary>
/// CSS keywords.
/// </summary>
public static class CssKeywords
{
    /// <summary>important</summary>
    public const String Important = "important";
    /// <summary>rtl</summary>
    public const String Rtl = "rtl";
    /// <summary>initial</summary>
    public const String Initial = "initial";
    /// <summary>inherit</summary>
    public const String Inherit = "inherit";
    /// <summary>unset</summary>
    public const String Unset = "unset";
    /// <summary>revert</summary>
    public const String Revert = "revert";
    /// <summary>revert-layer</summary>
    public const String RevertLayer = "revert-layer";
    /// <summary>default</summary>
    public const String Default = "default";
}

/// <summary>
/// The names of pseudo-classes.
/// </summary>
public static class PseudoClassNames
{
    /// <summary>The colon in front of a pseudo-class.</summary>
    public const String Separator = ":";
    /// <summary>root</summary>
    public const String Root = "root";
    /// <summary>is</summary>
    public const String Is = "is";
    /// <summary>where</summary>
    public const String Where = "where";
    /// <summary>matches</summary>
    public const String Matches = "matches";
}

/// <summary>
/// The names of pseudo-elements.
/// </summary>
public static class PseudoElementNames
{
    /// <summary>before</summary>
    public const String Before = "before";
    /// <summary>after</summary>
    public const String After = "after";
    /// <summary>first-line</summary>
    public const String FirstLine = "first-line";
    /// <summary>first-letter</summary>
    public const String FirstLetter = "first-letter";
}

/// <summary>
/// The symbols of selector combinators.
/// </summary>
public static class CombinatorSymbols
{
    /// <summary>The child combinator.</summary>
    public const String Child = ">";
    /// <summary>The descendant combinator.</summary>
    public const String Descendant = " ";
    /// <summary>The next-sibling combinator.</summary>
    public const String Adjacent = "+";
    /// <summary>The subsequent-sibling combinator.</summary>
    public const String Sibling = "~";
}
