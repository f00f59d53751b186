/*
 * Checks the CSS tokenizer, the typed parsing of property values into CssStyleValue kinds, and
 * style maps that stay in sync with style attributes and declarations. It also checks the
 * registration of custom properties with syntax definitions. The tokenizer tests run text through
 * a local helper that gathers each token as "Type:Data" together with every error raised. The map
 * tests check both directions of sync: a map edit rewrites the element's style attribute, and a
 * later attribute change shows up in the same map. Registration happens on a window, and parsing
 * sees the registered syntax only through the document context passed to it.
 */
namespace AngleSharp.Css.Tests;

using AngleSharp.Css.Dom;
using AngleSharp.Css.Parser;
using AngleSharp.Css.Parser.Tokens;
using AngleSharp.Css.TypedOm;
using AngleSharp.Dom;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class CssTokenizerTests
{
    /// <summary>
    /// Reads tokens until the EndOfFile token, which is not added to the list, and returns the
    /// errors in the order the tokenizer raised them.
    /// </summary>
    private static (List<String> Tokens, List<CssParseError> Errors) Tokenize(String text)
    {
        var tokenizer = new CssTokenizer(new TextSource(text));
        var errors = new List<CssParseError>();
        var tokens = new List<String>();
        // The handler is attached before the first Get so that errors from the first token are
        // also caught.
        tokenizer.Error += (_, e) => errors.Add(e.Code);

        for (var token = tokenizer.Get(); token.Type != CssTokenType.EndOfFile; token = tokenizer.Get())
        {
            tokens.Add($"{token.Type}:{token.Data}");
        }

        return (tokens, errors);
    }

    [Fact]
    public void TokensOfCssSyntax()
    {
        // The comment gives no token of its own, so the spaces on either side of it stay two
        // separate Whitespace tokens. The escaped quote and the hex escape \41 become plain
        // characters in the String data ("x\"Ay"). The url's inner spaces are trimmed, a Dimension
        // keeps its exponent text, and a Percentage drops its '%'.
        var (tokens, errors) = Tokenize("a-b rgb(1.5e1px, 50%) /* c */ \"x\\\"\\41 y\" url( a.png ) #f00;-x+ -->");

        Assert.Equal([
            "Ident:a-b", "Whitespace: ", "Function:rgb", "Dimension:1.5e1px", "Comma:,", "Whitespace: ", "Percentage:50",
            "RoundBracketClose:)", "Whitespace: ", "Whitespace: ", "String:x\"Ay", "Whitespace: ", "Url:a.png", "Whitespace: ",
            "Hash:f00", "Semicolon:;", "Ident:-x", "Delim:+", "Whitespace: ", "Cdc:-->"], tokens);
        Assert.Empty(errors);
    }

    [Fact]
    public void BadInputRaisesErrors()
    {
        // The raw newline ends the first string as BadString with LineBreakUnexpected and is then
        // read as whitespace. The second string runs to end of input and raises EOF, yet it still
        // comes out as a String token.
        var (tokens, errors) = Tokenize("'a\n'b");
        Assert.Equal(["BadString:a", "Whitespace: ", "String:b"], tokens);
        Assert.Equal([CssParseError.LineBreakUnexpected, CssParseError.EOF], errors);
        (tokens, errors) = Tokenize("url(a\"b) \\\n/* open");
        Assert.Equal(["BadUrl:", "Whitespace: ", "Delim:\\", "Whitespace: "], tokens);
        Assert.Equal([CssParseError.InvalidCharacter, CssParseError.InvalidCharacter, CssParseError.EOF], errors);
    }
}

public class CssStyleValueTests
{
    [Fact]
    public void ParseGivesTypedValuesOfStandardProperties()
    {
        // Property names are matched without regard to case (see WIDTH). Keywords, calc() and hex
        // colours become distinct value kinds, and a hex colour stays a CssUnsupportedValue that
        // keeps its source text.
        var width = Assert.IsType<CssUnitValue>(CssStyleValue.Parse("width", "12.5px"));
        Assert.Equal((12.5, "px"), (width.Value, width.Unit));
        Assert.Equal("auto", Assert.IsType<CssKeywordValue>(CssStyleValue.Parse("WIDTH", "auto")).Value);
        Assert.IsType<CssMathSum>(CssStyleValue.Parse("width", "calc(100% - 8px)"));
        Assert.Equal("red", Assert.IsType<CssKeywordValue>(CssStyleValue.Parse("color", "red")).Value);
        Assert.Equal("#ff0000", Assert.IsType<CssUnsupportedValue>(CssStyleValue.Parse("color", "#ff0000")).ToString());
        Assert.Equal("inherit", Assert.IsType<CssKeywordValue>(CssStyleValue.Parse("color", "inherit")).Value);
        // ParseAll splits a comma list into one value per item, which is how list properties such
        // as transition-duration and background-image come back.
        Assert.Equal(["1s", "200ms"], CssStyleValue.ParseAll("transition-duration", "1s, 200ms").Select(m => m.ToString()));
        Assert.Equal(2, CssStyleValue.ParseAll("background-image", "url(a.png), linear-gradient(red, blue)").OfType<CssImageValue>().Count());
        // Any var() reference leaves the value unparsed, even for a property like width whose
        // grammar is known.
        Assert.Equal("var(--x)", Assert.IsType<CssUnparsedValue>(CssStyleValue.Parse("width", "var(--x)")).ToString());
    }

    [Fact]
    public void CustomPropertiesTakeAnyValueAsUnparsedText()
    {
        // For custom properties, any token sequence is accepted as is, with only the outer
        // whitespace trimmed, and nested var() fallbacks are kept verbatim.
        Assert.Equal("{ a b }", Assert.IsType<CssUnparsedValue>(CssStyleValue.Parse("--my", " { a b } ")).ToString());
        Assert.Equal("1px var(--b, 2px)", Assert.IsType<CssUnparsedValue>(CssStyleValue.Parse("--a", "1px var(--b, 2px)")).ToString());
    }

    [Fact]
    public void UnknownPropertiesAndBadValuesAreTypeErrors()
    {
        // Each of these is an ArgumentException: an unknown property, a value of the wrong type,
        // an unknown keyword, an angle function given a length, and more than one value where
        // width takes a single value.
        Assert.Throws<ArgumentException>(() => CssStyleValue.Parse("no-such-property", "1px"));
        Assert.Throws<ArgumentException>(() => CssStyleValue.Parse("width", "red"));
        Assert.Throws<ArgumentException>(() => CssStyleValue.Parse("display", "sideways"));
        Assert.Throws<ArgumentException>(() => CssStyleValue.Parse("transform", "rotate(10px)"));
        Assert.Throws<ArgumentException>(() => CssStyleValue.Parse("width", "10px 20px"));
    }

    [Fact]
    public void TransformComponentsGiveTheirMatrix()
    {
        var transform = Assert.IsType<CssTransformValue>(CssStyleValue.Parse("transform", "translate(10px, 20px) scale(2)"));
        Assert.True(transform.Is2D);
        Assert.Equal(2, transform.Length);
        var matrix = transform.ToMatrix();
        // The translation column holds the raw (10, 20) while the diagonal holds 2. Translate
        // comes first, so its offsets are not multiplied by the following scale.
        Assert.Equal((2.0, 2.0, 10.0, 20.0), (matrix[0, 0], matrix[1, 1], matrix[0, 3], matrix[1, 3]));
        var rotate = Assert.IsType<CssTransformValue>(CssStyleValue.Parse("transform", "rotateX(90deg)"));
        Assert.False(rotate.Is2D);
        // rotateX(90deg) puts sin(90°) = 1 at row 2, column 1, which makes the result 3D. The
        // 9-digit precision absorbs floating-point error in the sine.
        Assert.Equal(1.0, rotate.ToMatrix()[2, 1], 9);
        Assert.Equal(6.0, Assert.IsType<CssTransformValue>(CssStyleValue.Parse("transform", "matrix(1, 0, 0, 1, 6, 7)")).ToMatrix()[0, 3]);
    }
}

public class CssStyleMapTests
{
    private static IDocument Document() => new BrowsingContext().Window.Document;

    [Fact]
    public void AttributeStyleMapOfAnHtmlElementFollowsItsStyleAttribute()
    {
        var element = Document().CreateElement("div");
        element.SetAttribute("style", "width: 10px; color: red !important");
        var map = element.GetAttributeStyleMap()!;

        Assert.Equal("10px", map.Get("width")!.ToString());
        // Set replaces width in place, and the two Appends build the comma list "1s, 5ms". Color
        // keeps its !important flag through the rewrite of the attribute.
        map.Set("width", CssHelpers.Px(20));
        map.Append("transition-duration", "1s");
        map.Append("transition-duration", CssHelpers.Ms(5));
        Assert.Equal("width: 20px; color: red !important; transition-duration: 1s, 5ms;", element.GetAttribute("style"));
        map.Delete("color");
        // After color is deleted, width and transition-duration remain.
        Assert.Equal(2, map.Size);
        // Assigning the attribute directly replaces the whole content of the map, so width is
        // gone.
        element.SetAttribute("style", "height: 50%");
        Assert.Null(map.Get("width"));
        Assert.Equal("50%", map.Get("height")!.ToString());
        map.Clear();
        // Clear leaves the style attribute present but empty rather than removing it.
        Assert.Equal("", element.GetAttribute("style"));
    }

    [Fact]
    public void AttributeStyleMapOfAnSvgElementAndTheInlineStyle()
    {
        var element = Document().CreateElement("http://www.w3.org/2000/svg", "rect");
        var style = element.GetStyle()!;
        style.SetProperty("opacity", "0.5", "important");
        // An invalid value is ignored, so the earlier important 0.5 survives.
        style.SetProperty("opacity", "bad");
        Assert.Equal("opacity: 0.5 !important;", element.GetAttribute("style"));
        Assert.Equal("important", style.GetPropertyPriority("opacity"));
        element.GetAttributeStyleMap()!.Set("--size", "3px");
        // A new custom property is added after the existing declarations.
        Assert.Equal(["opacity", "--size"], style.Select(m => m.Name));
        // In SetStyle the last duplicate wins and the unknown property is dropped. This replaces
        // opacity and --size and leaves only display.
        element.SetStyle("display: block; unknown: 1; display: none");
        Assert.Equal(("none", 1), (style.GetPropertyValue("display"), style.Length));
        // RemoveProperty returns the value it removed.
        Assert.Equal("none", style.RemoveProperty("display"));
    }

    [Fact]
    public void DeclarationMapsAndReadOnlyMaps()
    {
        // Comments, including one holding ';', are stripped when CssText is set and serialized
        // again.
        var declaration = new CssStyleDeclaration { CssText = "/* note */ margin-top: 1em /* a; b */; color: blue" };
        Assert.Equal("margin-top: 1em; color: blue;", declaration.CssText);
        var map = declaration.GetStyleMap();
        // GetStyleMap returns the same map instance on every call, so edits through the map write
        // straight into the declaration.
        Assert.Same(map, declaration.GetStyleMap());
        map.Set("margin-top", "auto");
        Assert.Equal("auto", declaration.GetPropertyValue("margin-top"));
        // Append throws for color because color takes a single value and not a list.
        Assert.Throws<ArgumentException>(() => map.Append("color", "red"));
        // Set checks the value against the target property's grammar, so a value parsed for color
        // cannot be stored into width.
        Assert.Throws<ArgumentException>(() => map.Set("width", CssStyleValue.Parse("color", "#fff")));

        var readOnly = declaration.GetReadOnlyStyleMap();
        // The read-only map exposes entries in declaration order but does not implement the
        // writable interface.
        Assert.IsNotAssignableFrom<IStylePropertyMap>(readOnly);
        Assert.Equal(["margin-top", "color"], readOnly.Select(m => m.Key));
        // WithInitialValues fills in properties that were not declared, such as position with
        // "static".
        Assert.Equal("static", declaration.WithInitialValues().GetPropertyValue("position"));
        Assert.True(CssHelpers.Supports(new BrowsingContext().Window, "float", "left"));
    }

    [Fact]
    public void PerspectiveStays3DUniversalInitialIsFreeAndVarStaysAlone()
    {
        // The Is2D setter has no effect on a perspective, which always reports false.
        var perspective = new CssPerspective(CssHelpers.Px(10)) { Is2D = true };
        Assert.False(perspective.Is2D);
        // Perspective 10px puts -1/10 = -0.1 at row 3, column 2 of its matrix.
        Assert.Equal(-0.1, perspective.ToMatrix()[3, 2], 9);

        var window = new BrowsingContext().Window;
        // A "*" syntax takes the initial value "1em" without error. The same initial value is
        // rejected for a <length> syntax in BadDefinitionsAreSyntaxErrors.
        CssHelpers.RegisterProperty(window, new PropertyDefinition { Name = "--u", Syntax = "*", InitialValue = "1em" });

        var element = window.Document.CreateElement("div");
        var map = element.GetAttributeStyleMap()!;
        var unparsed = CssStyleValue.Parse("transition-duration", "var(--x)");
        // An unparsed var() value must be the only value of a property. Setting it together with
        // another value, or appending to or from it, throws. Setting it alone is allowed and
        // replaces the 1s list.
        Assert.Throws<ArgumentException>(() => map.Set("transition-duration", unparsed, CssHelpers.S(1)));
        map.Set("transition-duration", CssHelpers.S(1));
        Assert.Throws<ArgumentException>(() => map.Append("transition-duration", unparsed));
        map.Set("transition-duration", unparsed);
        Assert.Throws<ArgumentException>(() => map.Append("transition-duration", CssHelpers.S(1)));
        Assert.Equal("transition-duration: var(--x);", element.GetAttribute("style"));
    }
}

public class CssRegisterPropertyTests
{
    private static IWindow Window() => new BrowsingContext().Window;

    [Fact]
    public void RegisteredPropertiesReifyByTheirSyntax()
    {
        var window = Window();
        // "<length>#" declares a comma-separated list of lengths, so --gaps parses through
        // ParseAll into one unit value per item.
        CssHelpers.RegisterProperty(window, new PropertyDefinition { Name = "--gap", Syntax = "<length>", InitialValue = "0px" });
        CssHelpers.RegisterProperty(window, new PropertyDefinition { Name = "--gaps", Syntax = "<length>#", InitialValue = "1px" });
        var context = window.Document.Context;

        // The registered syntax only applies when the window's document context is passed to
        // Parse.
        Assert.Equal(8, Assert.IsType<CssUnitValue>(CssStyleValue.Parse("--gap", "8px", context)).Value);
        Assert.Equal(["1px", "2em"], CssStyleValue.ParseAll("--gaps", "1px, 2em", context).Select(m => Assert.IsType<CssUnitValue>(m).ToString()));
        Assert.Throws<ArgumentException>(() => CssStyleValue.Parse("--gap", "red", context));
    }

    [Theory]
    [InlineData("gap", "<length>", "1px")]
    [InlineData("--a", "<length", "1px")]
    [InlineData("--a", "<length> | inherit", "1px")]
    [InlineData("--a", "<length>", "red")]
    [InlineData("--a", "<length>", "1em")]
    [InlineData("--a", "<color>", null)]
    public void BadDefinitionsAreSyntaxErrors(String name, String syntax, String? initial)
    {
        // The cases are, in order: a name without the -- prefix, an unclosed '<' in the syntax, a
        // CSS-wide keyword inside the syntax, an initial value that does not match, a relative
        // length as the initial value, and no initial value for a syntax other than "*". Each one
        // fails with DomError.Syntax.
        var error = Assert.Throws<DomException>(() => CssHelpers.RegisterProperty(Window(), new PropertyDefinition { Name = name, Syntax = syntax, InitialValue = initial! }));
        Assert.Equal(DomError.Syntax, error.Code);
    }

    [Fact]
    public void SyntaxesAndASecondRegistration()
    {
        var window = Window();

        foreach (var (syntax, initial) in new[] { ("*", null), ("<color> | auto", "auto"), ("<integer>+", "1 2"), ("big | small", "small"), ("<transform-list>", "scale(2)") })
        {
            // Names come from the syntax length, giving --p1, --p14, --p10, --p11 and --p16, so
            // all five are distinct. Only "*" is given a null initial value.
            CssHelpers.RegisterProperty(window, new PropertyDefinition { Name = "--p" + syntax.Length, Syntax = syntax, InitialValue = initial! });
        }

        // "--p1" was already registered for "*", so registering it again fails with
        // InvalidModification rather than Syntax.
        var error = Assert.Throws<DomException>(() => CssHelpers.RegisterProperty(window, new PropertyDefinition { Name = "--p1" }));
        Assert.Equal(DomError.InvalidModification, error.Code);
    }
}
