/*
 * Tests the CSS parser and object model on style sheets, and the cascade that produces computed
 * styles. The sheet tests parse text, then read the rules back by type, selector, condition and
 * serialized cssText, insert and remove rules, and check error positions and number rounding. The
 * cascade tests build a bare html, head and body tree whose head style element holds the author
 * sheet. They then add elements under body and read computed values through the window. Each
 * assertion therefore reflects specificity, importance, layers, source order, inheritance,
 * conditions and pseudo-elements together.
 */
namespace AngleSharp.Css.Tests;

using AngleSharp.Css.Dom;
using AngleSharp.Css.Parser;
using AngleSharp.Css.TypedOm;
using AngleSharp.Dom;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class CssSheetTests
{
    /// <summary>
    /// Each call uses a new parser, so no parser state carries over between tests.
    /// </summary>
    private static CssStyleSheet Parse(String text) => new CssParser().ParseStyleSheet(text);

    [Fact]
    public void SheetReadsBackThroughTheCssom()
    {
        var sheet = Parse("""
            /* comment */ div.a > p, #b { color: red; width: 10px !important; }
            @media screen and (min-width: 600px), print { p { color: blue } }
            @supports (display: grid) and (not (foo: bar)) { p { display: grid } }
            @layer base, theme;
            @layer base { p { color: green } }
            @scope (.card) to (.content) { img { width: 1px } }
            @property --gap { syntax: "<length>"; inherits: false; initial-value: 4px }
            .card { color: red; & > .title { color: blue } .x & { width: 1px } @media (max-width: 10px) { color: green } }
            """);

        // The comment produces no rule; the statement form and the block form of @layer both come
        // out as Layer rules.
        Assert.Equal([CssRuleType.Style, CssRuleType.Media, CssRuleType.Supports, CssRuleType.Layer, CssRuleType.Layer, CssRuleType.Scope, CssRuleType.Property, CssRuleType.Style],
            sheet.Rules.Select(m => m.Type));
        var style = (ICssStyleRule)sheet.Rules[0]!;
        Assert.Equal("div.a > p, #b", style.SelectorText);
        // GetPropertyValue returns the value without its priority, which GetPropertyPriority reads
        // separately.
        Assert.Equal(("red", "important"), (style.Style.GetPropertyValue("color"), style.Style.GetPropertyPriority("width")));
        Assert.Equal("div.a > p, #b { color: red; width: 10px !important; }", style.CssText);
        Assert.Equal("screen and (min-width: 600px), print", ((ICssMediaRule)sheet.Rules[1]!).Media.MediaText);
        // Serialization adds the semicolon that the source left off inside the nested p rule.
        Assert.Equal("@media screen and (min-width: 600px), print { p { color: blue; } }", sheet.Rules[1]!.CssText);
        Assert.Equal("(display: grid) and (not (foo: bar))", ((ICssSupportsRule)sheet.Rules[2]!).ConditionText);
        // The statement joins both layer names; the later block is a separate rule that holds its
        // single child.
        Assert.Equal(("base, theme", true), (((ICssLayerRule)sheet.Rules[3]!).Name, ((ICssLayerRule)sheet.Rules[3]!).IsStatement));
        Assert.Equal(("base", 1), (((ICssLayerRule)sheet.Rules[4]!).Name, ((ICssLayerRule)sheet.Rules[4]!).Rules.Length));
        Assert.Equal("(.card) to (.content)", ((ICssScopeRule)sheet.Rules[5]!).ScopeText);
        var property = (ICssPropertyRule)sheet.Rules[6]!;
        Assert.Equal(("--gap", "<length>", false, "4px"), (property.Name, property.Syntax, property.Inherits, property.InitialValue));
        var nesting = (ICssStyleRule)sheet.Rules[7]!;
        // Nested selectors keep their &; the bare declaration inside the nested @media is
        // serialized wrapped in an & style rule.
        Assert.Equal(["& > .title", ".x &", "@media (max-width: 10px) { & { color: green; } }"],
            nesting.Rules.Select(m => m is ICssStyleRule rule ? rule.SelectorText : m.CssText));
        Assert.Same(nesting, nesting.Rules[0]!.Parent);
    }

    [Fact]
    public void InsertDeleteAndReplaceRules()
    {
        var sheet = Parse("a { color: red }");
        Assert.Equal(0, sheet.Insert("@media print { b { color: blue } }", 0));
        // After the first insert the sheet holds 2 rules, so index 2 appends at the end.
        Assert.Equal(2, sheet.Insert("c { width: 1px }", 2));
        ((ICssGroupingRule)sheet.Rules[0]!).Insert("i { color: red }", 1);
        Assert.Equal(["@media print { b { color: blue; } i { color: red; } }", "a { color: red; }", "c { width: 1px; }"], sheet.Rules.Select(m => m.CssText));
        // Text that yields no rule throws a Syntax DomException.
        Assert.Equal(DomError.Syntax, Assert.Throws<DomException>(() => sheet.Insert("}{", 0)).Code);
        // Index 9 is beyond the count of 3, so an IndexSize DomException is thrown.
        Assert.Equal(DomError.IndexSize, Assert.Throws<DomException>(() => sheet.Insert("d { }", 9)).Code);
        sheet.RemoveAt(1);
        // After RemoveAt(1), two rules remain, so 2 is out of range.
        Assert.Equal(DomError.IndexSize, Assert.Throws<DomException>(() => sheet.RemoveAt(2)).Code);
        Assert.Equal(2, sheet.Rules.Length);
        // On this parsed sheet, Replace reports NotAllowedError through a faulted task rather than
        // by throwing, ReplaceSync throws, and neither changes the rules.
        var refused = sheet.Replace("x { color: red }");
        Assert.Equal((true, "NotAllowedError"), (refused.IsFaulted, Assert.IsType<DomException>(refused.Exception!.InnerException).Name));
        Assert.Throws<DomException>(() => sheet.ReplaceSync("x { color: red }"));
        Assert.Equal(2, sheet.Rules.Length);
        var constructed = new CssStyleSheet(null, null, null, false);
        // On a constructed sheet, Replace resolves to the sheet itself, installs both rules and
        // makes the sheet their owner.
        Assert.Same(constructed, constructed.Replace("x { color: red } y { color: red }").Result);
        Assert.Equal(2, constructed.Rules.Length);
        Assert.Same(constructed, constructed.Rules[1]!.Owner);
    }

    [Fact]
    public void BadRulesAreDroppedWithAnErrorEvent()
    {
        var parser = new CssParser();
        var errors = new List<TextPosition>();
        parser.Error += (_, e) => errors.Add(e.Position);
        // The bad selector, the unknown at-rule and the bad rule nested in @media are each
        // dropped, and an error is raised for each; the valid b inside @media survives.
        var sheet = parser.ParseStyleSheet("a { color: red }\n  ][ { color: red }\n@unknown x { }\n@media print { ][ { } b { } } c { }");
        Assert.Equal(["a", "@media print { b { } }", "c"], sheet.Rules.Select(m => m is ICssStyleRule rule ? rule.SelectorText : m.CssText));
        Assert.Equal([(2, 3), (3, 1), (4, 16)], errors.Select(m => (m.Line, m.Column)));
    }

    [Fact]
    public void DocumentFunctionsMatchTheAddress()
    {
        var sheet = Parse("""@document url("http://a.org/x"), url-prefix("http://b.org/docs/"), domain("c.org"), regexp("https://d\\.org/\\d+") { a { } }""");
        var rule = Assert.IsType<CssDocumentRule>(sheet.Rules[0]);
        Assert.Equal("url(\"http://a.org/x\"), url-prefix(\"http://b.org/docs/\"), domain(\"c.org\"), regexp(\"https://d\\\\.org/\\\\d+\")", rule.ConditionText);
        // url() needs an exact match, url-prefix a leading match, and regexp has to match the
        // whole address.
        Assert.True(rule.Matches(new Url("http://a.org/x")));
        Assert.True(rule.Matches(new Url("http://b.org/docs/page")));
        Assert.True(rule.Matches(new Url("https://www.c.org/")));
        Assert.True(rule.Matches(new Url("https://d.org/42")));
        // url() matches only the exact address, so /y fails.
        Assert.False(rule.Matches(new Url("http://a.org/y")));
        // notc.org ends with c.org but not on a label boundary, so domain does not match.
        Assert.False(rule.Matches(new Url("http://notc.org/")));
    }

    [Fact]
    public void KeyframeSelectorsSerializeAsPercentages()
    {
        var keyframes = (ICssKeyframesRule)Parse("@keyframes spin { from { opacity: 0 } 12.5%, 50% { opacity: 0.5 } to { opacity: 1 } }").Rules[0]!;
        // The from and to keywords serialize as 0% and 100%.
        Assert.Equal(["0%", "12.5%, 50%", "100%"], keyframes.Rules.Cast<ICssKeyframeRule>().Select(m => m.KeyText));
        // Find also accepts the to keyword for the 100% frame.
        Assert.Equal("1", keyframes.Find("to")!.Style.GetPropertyValue("opacity"));
        keyframes.Add("75% { opacity: 0.8 }");
        keyframes.Remove("from");
        // Add appends 75% after the existing frames, and Remove drops the from frame.
        Assert.Equal("@keyframes spin { 12.5%, 50% { opacity: 0.5; } 100% { opacity: 1; } 75% { opacity: 0.8; } }", keyframes.CssText);
    }

    [Fact]
    public void NumbersSerializeRoundedToSixDecimals()
    {
        // In doubles 0.1 + 0.2 is 0.30000000000000004, which rounds to 0.3 at six decimals.
        Assert.Equal("0.3px", CssHelpers.Px(0.1).Add(CssHelpers.Px(0.2)).ToString());
        // One third rounds to 0.333333.
        Assert.Equal("0.333333", CssHelpers.Number(1).Div(CssHelpers.Number(3)).ToString());
        var keyframes = (ICssKeyframesRule)Parse("@keyframes k { 7% {} 29% {} }").Rules[0]!;
        // Keyframe percentages are expected to serialize exactly as written.
        Assert.Equal(["7%", "29%"], keyframes.Rules.Cast<ICssKeyframeRule>().Select(m => m.KeyText));
    }

    [Fact]
    public void StyleRuleStyleMapWritesTheRule()
    {
        var rule = (ICssStyleRule)Parse("p { width: 1px }").Rules[0]!;
        rule.GetStyleMap().Set("width", CssHelpers.Px(5));
        rule.GetStyleMap().Set("color", "red");
        // Writing through the style map changes the rule: width keeps its place with the new 5px,
        // and color is appended.
        Assert.Equal("p { width: 5px; color: red; }", rule.CssText);
    }
}

public class CssCascadeTests
{
    private static (IWindow Window, IElement Body) Page(String css, DefaultRenderDevice? device = null)
    {
        // The page's author rules come only from the style element appended to head below.
        var window = new BrowsingContext(new CssStyleSheetProvider(), device ?? new DefaultRenderDevice()).Window;
        var document = window.Document;
        var html = document.AppendChild(document.CreateElement("html"));
        var head = html.AppendChild(document.CreateElement("head"));
        var body = (IElement)html.AppendChild(document.CreateElement("body"));
        head.AppendChild(document.CreateElement("style")).TextContent = css;
        return (window, body);
    }

    private static IElement Add(IElement parent, String tag, String? classes = null, String? id = null)
    {
        var element = parent.Owner!.CreateElement(tag);
        element.ClassName = classes;
        element.Id = id;
        parent.AppendChild(element);
        return element;
    }

    private static String Value(IWindow window, IElement element, String property) =>
        window.GetComputedStyleOfScript(element).GetPropertyValue(property);

    [Fact]
    public void RulesSpecificityImportanceAndSourceOrder()
    {
        var (window, body) = Page("""
            body { color: red; width: 5px }
            #x { color: blue } p.a { color: green }
            p { width: 1px !important } p.a { width: 2px }
            p { height: 1px } p { height: 2px }
            p { & > span { width: 3px } }
            b { color: red !important; color: blue }
            .lst, #nomatch { color: red } .lst2 { color: blue }
            """);
        var p = Add(body, "p", "a", "x");
        var span = Add(p, "span");
        var host = Add(body, "div", "lst lst2");
        var shadow = host.AttachShadow();
        var inner = (IElement)shadow.AppendChild(window.Document.CreateElement("p"));
        var adopted = new CssStyleSheet(window, null, null, false);
        adopted.ReplaceSync("p { width: 7px }");
        shadow.SetAdoptedStyleSheets([adopted]);

        // Trace: the id rule #x beats p.a, giving blue; the important 1px beats the more specific
        // p.a, which sets 2px; of the two equal p rules for height, the later 2px wins.
        Assert.Equal(("blue", "1px", "2px"), (Value(window, p, "color"), Value(window, p, "width"), Value(window, p, "height")));
        // span inherits blue, and the nested & > span rule gives it 3px.
        Assert.Equal(("blue", "3px"), (Value(window, span, "color"), Value(window, span, "width")));
        Assert.Equal("2px", p.ComputedStyleMap()!.Get("height")!.ToString());
        // Within one rule the important red beats the later normal blue.
        Assert.Equal("red", Value(window, Add(body, "b"), "color"));
        // Only .lst matches in its selector list, so that rule ties with .lst2 on specificity, and
        // the later blue wins.
        Assert.Equal("blue", Value(window, host, "color"));
        // Document rules do not reach into the shadow tree, because the important 1px would
        // otherwise win; width comes from the adopted sheet, and color is inherited from the host.
        Assert.Equal(("7px", "blue"), (Value(window, inner, "width"), Value(window, inner, "color")));
    }

    [Fact]
    public void LayersAndTheInlineStyle()
    {
        var (window, body) = Page("""
            @layer low, high;
            p { color: red }
            @layer high { p { color: blue; width: 1px !important } }
            @layer low { p { color: green; width: 2px !important } div { color: green } }
            div { color: black }
            """);
        var p = Add(body, "p");
        var div = Add(body, "div");
        div.SetAttribute("style", "/* theme */ color: yellow");

        // The unlayered red beats layered normal rules. For important declarations the earlier
        // layer, low, wins over high, so the width is 2px.
        Assert.Equal(("red", "2px"), (Value(window, p, "color"), Value(window, p, "width")));
        // The inline style beats every rule, and the comment inside the attribute is ignored.
        Assert.Equal("yellow", Value(window, div, "color"));
    }

    [Fact]
    public void PresentationalHintsApplyBelowAuthorRules()
    {
        var (window, body) = Page("table.wide { width: 50% }");
        body.SetAttribute("bgcolor", "#ff0000");
        var table = Add(body, "table");
        table.SetAttribute("width", "100");

        // width="100" becomes 100px and bgcolor becomes background-color, both below author rules.
        Assert.Equal(("100px", "#ff0000"), (Value(window, table, "width"), Value(window, body, "background-color")));
        table.ClassName = "wide";
        // Once the author rule table.wide matches, it overrides the hint.
        Assert.Equal("50%", Value(window, table, "width"));
    }

    [Fact]
    public void BodyMarginAndFrameBorderHints()
    {
        var (window, body) = Page("");
        body.SetAttribute("marginheight", "10");
        body.SetAttribute("topmargin", "20");
        body.SetAttribute("bottommargin", "30");
        body.SetAttribute("leftmargin", "3");
        var iframe = Add(body, "iframe");
        iframe.SetAttribute("frameborder", "NO");

        // marginheight sets both top and bottom to 10px, over topmargin 20 and bottommargin 30.
        Assert.Equal(("10px", "10px", "3px"), (Value(window, body, "margin-top"), Value(window, body, "margin-bottom"), Value(window, body, "margin-left")));
        // frameborder matches NO without regard to case, and gives a border of 0.
        Assert.Equal("0", Value(window, iframe, "border"));
    }

    [Fact]
    public void LogicalPropertiesFollowWritingModeAndDirection()
    {
        var (window, body) = Page("""
            body { writing-mode: vertical-rl } p { inline-size: 10px; padding-block-start: 2px } section { writing-mode: horizontal-tb } div { direction: rtl; margin-inline-start: 3px }
            section { margin-left: 1px } .mx { margin-inline-start: 5px } section.mx.my { margin-left: 9px }
            """);
        var p = Add(body, "p");
        var div = Add(Add(body, "section"), "div");
        var section = Add(body, "section", "mx my");

        // p inherits vertical-rl, so inline-size maps to height, and width stays auto.
        Assert.Equal(("10px", "auto"), (Value(window, p, "height"), Value(window, p, "width")));
        // Inside the horizontal section, rtl maps margin-inline-start to margin-right.
        Assert.Equal("3px", div.ComputedStyleMap()!.Get("margin-right")!.ToString());
        // Logical and physical declarations share one cascade: section.mx.my, with two classes and
        // a type, beats .mx, whose start margin maps to margin-left.
        Assert.Equal("9px", Value(window, section, "margin-left"));
        // In vertical-rl the block-start side is the right.
        Assert.Equal("2px", Value(window, p, "padding-right"));
    }

    [Fact]
    public void RegisteredPropertiesGiveInitialValuesAndInheritance()
    {
        var (window, body) = Page("""
            @property --a { syntax: "<length>"; inherits: false; initial-value: 1px }
            @property --b { syntax: "<length>"; inherits: true; initial-value: 2px }
            body { --a: 5px; --b: 6px; --c: x; color: maroon }
            p { color: initial }
            """);
        var p = Add(body, "p");

        // The non-inheriting --a falls back to its initial 1px, the inheriting --b takes 6px from
        // body, and the unregistered --c inherits as is.
        Assert.Equal(("1px", "6px", "x"), (Value(window, p, "--a"), Value(window, p, "--b"), Value(window, p, "--c")));
        Assert.Equal("5px", Value(window, body, "--a"));
        // initial resets color to black instead of inheriting maroon.
        Assert.Equal("black", Value(window, p, "color"));
    }

    [Fact]
    public void ConditionalRulesApplyOnlyWhileTheirConditionHolds()
    {
        var (window, body) = Page("""
            @media (min-width: 600px) and (max-resolution: 1dppx) { p { color: red } }
            @media (min-width: 900px), print { p { width: 1px } }
            @supports (display: grid) { p { display: grid } }
            @supports (display: grid) and (unknown: 1) { p { float: left } }
            @supports (display: grid) or (unknown) { p { position: fixed } }
            """, new DefaultRenderDevice { ViewPortWidth = 800 });
        var p = Add(body, "p");

        // At 800px wide, the first @media holds and the second fails; the supports test with an
        // unknown declaration fails under and but passes under or.
        Assert.Equal(("red", "auto", "grid", "none", "fixed"), (Value(window, p, "color"), Value(window, p, "width"), Value(window, p, "display"), Value(window, p, "float"), Value(window, p, "position")));
        Assert.True(CssHelpers.Supports(window, "(display: flex) or (x: y)"));
        Assert.False(CssHelpers.Supports(window, "not (display: flex)"));
        // A bare declaration without parentheses is also accepted.
        Assert.True(CssHelpers.Supports(window, "display: block"));
        // Range syntax at a width of 800: width < 800px is false, the equality and both ranges
        // hold, and the or passes on orientation alone.
        Assert.Equal([false, true, true, true, true], new[] { "(width < 800px)", "(800px = width)", "(500px < width)", "(400px < width <= 800px)", "(max-width: 100px) or (orientation: landscape)" }
            .Select(m => window.MatchMedia(m).IsMatched));
    }

    [Fact]
    public void DocumentRulesApplyWhereTheirFunctionsMatchTheWholeAddress()
    {
        var (window, body) = Page("""
            @document url-prefix("https://example.test/") { p { color: red } }
            @document regexp("https://example\\.test/") { p { width: 1px } }
            @document regexp("https://example\\.test/pa.e") { p { height: 2px } }
            """);
        ((Document)window.Document).DocumentUri = "https://example.test/page";
        var p = Add(body, "p");

        // url-prefix matches; a regexp must match the whole address, so the bare host pattern
        // fails while pa.e matches page.
        Assert.Equal(("red", "auto", "2px"), (Value(window, p, "color"), Value(window, p, "width"), Value(window, p, "height")));
    }

    [Fact]
    public void PseudoElementsTakeTheirRulesAndInheritFromTheHost()
    {
        var (window, body) = Page("""
            p { color: blue } p.x::before { content: "x"; color: red } body > p::after { width: 1px }
            :not(.zz) { background-color: lime; & b { color: red } } :empty, p::after { opacity: 0.5 } p::before:is(:first-child, :focus) { width: 2px }
            """);
        var p = Add(body, "p", "x");
        var before = window.GetComputedStyleOfScript(p, "::before");

        // p.x::before takes its own color and content.
        Assert.Equal(("red", "\"x\""), (before.GetPropertyValue("color"), before.GetPropertyValue("content")));
        // The ::before box does not match :not(.zz) and does not inherit background-color or
        // opacity; p is the first child of body, so the :is() rule gives a width of 2px.
        Assert.Equal(("transparent", "1", "0.5", "2px"), (before.GetPropertyValue("background-color"), before.GetPropertyValue("opacity"), window.GetComputedStyleOfScript(p, "::after").GetPropertyValue("opacity"), before.GetPropertyValue("width")));
        Assert.Equal(("blue", "normal"), (Value(window, p, "color"), Value(window, p, "content")));
        // The legacy single-colon :after is accepted, and its color is inherited from p.
        Assert.Equal(("blue", "1px"), (window.GetComputedStyleOfScript(p, ":after").GetPropertyValue("color"), window.GetComputedStyleOfScript(p, "::after").GetPropertyValue("width")));
        Assert.Same(p.Pseudo("::before"), p.Pseudo(":before"));
        // hover is not a pseudo-element, so no box is returned.
        Assert.Null(p.Pseudo("::hover"));
        var list = window.GetPseudoElements(p, null);
        Assert.Equal(["::before", "::first-line", "::first-letter"], Enumerable.Range(0, list.Length).Select(i => list[i]!.Type));
    }
}
