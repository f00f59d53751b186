namespace AngleSharp.Css;

using System;

/// <summary>
/// The names of CSS properties that the code looks up.
/// </summary>
public static class PropertyNames
{
    /// <summary>content</summary>
    public const String Content = "content";
    /// <summary>inline-size</summary>
    public const String InlineSize = "inline-size";
    /// <summary>block-size</summary>
    public const String BlockSize = "block-size";
    /// <summary>min-inline-size</summary>
    public const String MinInlineSize = "min-inline-size";
    /// <summary>min-block-size</summary>
    public const String MinBlockSize = "min-block-size";
    /// <summary>max-inline-size</summary>
    public const String MaxInlineSize = "max-inline-size";
    /// <summary>max-block-size</summary>
    public const String MaxBlockSize = "max-block-size";
    /// <summary>writing-mode</summary>
    public const String WritingMode = "writing-mode";
    /// <summary>direction</summary>
    public const String Direction = "direction";
    /// <summary>width</summary>
    public const String Width = "width";
    /// <summary>height</summary>
    public const String Height = "height";
    /// <summary>left</summary>
    public const String Left = "left";
    /// <summary>right</summary>
    public const String Right = "right";
    /// <summary>top</summary>
    public const String Top = "top";
    /// <summary>bottom</summary>
    public const String Bottom = "bottom";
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
    /// <summary>url-prefix</summary>
    public const String UrlPrefix = "url-prefix";
    /// <summary>domain</summary>
    public const String Domain = "domain";
    /// <summary>regexp</summary>
    public const String Regexp = "regexp";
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
