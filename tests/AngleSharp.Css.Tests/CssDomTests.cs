/*
 * Registers the core DOM and the CSS DOM into one recording registry, then checks the
 * script-facing surface that results and drives the recorded entries directly. Each test builds a
 * fresh registry through Registered and looks up namespaces and types by their script names. Some
 * assertions inspect only the recorded shape: member names and order, overload counts, constants,
 * forwarding, mixins and base types. Others call the recorded getters, setters, methods and
 * constructors with plain .NET values in place of script arguments, and read the effect back from
 * real CSS objects, a recording paint context and a window.
 */
namespace AngleSharp.Css.Tests;

using AngleSharp.Css.Dom;
using AngleSharp.Css.Painting;
using AngleSharp.Css.Parser;
using AngleSharp.Css.TypedOm;
using AngleSharp.Dom;
using AngleSharp.Scripting;
using AngleSharp.Stubs;
using System;
using System.Linq;
using Xunit;

public class CssDomTests
{
    private static RecordingRegistry Registered()
    {
        var registry = new RecordingRegistry();
        // Both registration passes write into the same registry, so core types such as Node,
        // Element and Document are present, and the CSS pass can add members to them, as the later
        // assertions on appendChild, computedStyleMap and adoptedStyleSheets expect.
        DomRegistrations.Combine(CoreDom.Register, CssDom.Register)(registry);
        return registry;
    }

    [Fact]
    public void RegisterDeclaresTheCssSurface()
    {
        var registry = Registered();
        var css = registry.Namespaces["CSS"];
        var types = registry.Types;

        foreach (var name in new[] { "escape", "supports", "registerProperty", "paintWorklet", "px", "percent", "number", "fr", "Q" })
        {
            Assert.Contains(name, css.Members.Keys);
        }

        // Member entries are lists of overloads, and supports is expected to hold two of them
        // under one name.
        Assert.Equal(2, css.Members["supports"].Count);
        // Assert.Equal compares the key sequence in order, so the members must be recorded in
        // exactly this order.
        Assert.Equal(["cssText", "length", "parentRule", "getPropertyValue", "getPropertyPriority", "setProperty", "removeProperty"], types["CSSStyleDeclaration"].Members.Keys);
        Assert.Equal("cssText", types["CSSStyleRule"]["style"].ForwardTo);
        Assert.Equal(4, types["CSSRule"].Members.Count);
        Assert.Equal(64, types["CSSRule"].Constants["COMMENT_RULE"]);
        // One script type can map to several CLR types, here the interface and its class, in this
        // order.
        Assert.Equal([typeof(ICssStyleSheet), typeof(CssStyleSheet)], types["CSSStyleSheet"].ClrTypes);
        Assert.True(types["CSSConditionRule"].IsMixin);
        Assert.Contains(typeof(CssMathValue), types["CSSMathClamp"].Inherits);
        Assert.Equal(3, types["Path2D"].Constructors.Count);
        Assert.Contains("isPointInStroke", types["PaintRenderingContext2D"].Members.Keys);
        Assert.Contains("addModule", types["Worklet"].Members.Keys);
        Assert.Contains("computedStyleMap", types["Element"].Members.Keys);
        Assert.Contains("attributeStyleMap", types["HTMLElement"].Members.Keys);
        Assert.Contains("adoptedStyleSheets", types["Document"].Members.Keys);
        Assert.Contains("matchMedia", types["Window"].Members.Keys);
        Assert.Contains("appendChild", types["Node"].Members.Keys);
        Assert.Equal(1, registry.ConstantGroups["CanvasFillRule"]["evenodd"]);
        Assert.Equal("clamp", registry.LiteralGroups[typeof(CssMathOperator)][CssMathOperator.Clamp]);
    }

    [Fact]
    public void RuleRegistrationsFollowTheCssom()
    {
        var types = Registered().Types;
        var sheet = new CssParser().ParseStyleSheet("a { } @media print { b { } }");

        // None of these three attributes is expected to have a setter.
        Assert.Equal((false, false, false), (types["CSSNamespaceRule"]["namespaceURI"].Set != null, types["CSSNamespaceRule"]["prefix"].Set != null, types["CSSConditionRule"]["conditionText"].Set != null));
        // Required is 1, so the rule text alone is enough, as the two calls below show, and the
        // new rule then goes to index 0.
        Assert.Equal([1, 1, 1], new[] { "CSSStyleSheet", "CSSGroupingRule", "CSSConditionRule" }.Select(m => types[m]["insertRule"].Signature!.Required));
        types["CSSStyleSheet"]["insertRule"].Call(sheet, "p { }");
        types["CSSGroupingRule"]["insertRule"].Call(sheet.Rules[2], "i { }");
        // Trace: p is inserted before a, which gives p, a, @media, so Rules[2] is the @media rule,
        // and i lands before b inside it.
        Assert.Equal("p { } a { } @media print { i { } b { } }", String.Join(" ", sheet.Rules.Select(m => m.CssText)));
        Assert.Equal(9, types["CSSRule"].Constants["MARGIN_RULE"]);
        Assert.Equal(("cssText", "cssText"), (types["CSSKeyframeRule"]["style"].ForwardTo, types["CSSPositionTryRule"]["style"].ForwardTo));
    }

    [Fact]
    public void RecordedMembersWorkOnTheCss()
    {
        var registry = Registered();
        var css = registry.Namespaces["CSS"];
        var types = registry.Types;

        // A leading digit cannot start an identifier, so it is written as the escape \31 followed
        // by a space, and x then follows as is.
        Assert.Equal("\\31 x", css["escape"].Call(null, "1x"));
        var px = (CssNumericValue)css["px"].Call(null, 2.0)!;
        // px and em cannot be merged into one unit, so the sum stays a math value that serializes
        // as calc().
        var sum = types["CSSNumericValue"]["add"].Call(px, CssHelpers.Em(1))!;
        Assert.Equal("calc(2px + 1em)", types["CSSNumericValue"]["toString"].Call(sum));
        Assert.Equal("calc(1px * 2)", types["CSSMathProduct"]["toString"].Call(types["CSSMathProduct"].Constructors[0].Call(null, CssHelpers.Px(1), CssHelpers.Number(2))));
        Assert.IsType<CssMathMax>(types["CSSNumericValue"]["parse"].Call(null, "max(1px, 2em)"));

        // Path2D constructors are called with a null receiver; overload 0 takes no arguments and
        // gives an empty path.
        var path = (Path2D)types["Path2D"].Constructors[0].Call(null)!;
        types["Path2D"]["rect"].Call(path, 0.0, 0.0, 10.0, 10.0);
        types["Path2D"]["roundRect"].Call(path, 20.0, 0.0, 10.0, 10.0, 2.0, 3.0);
        var context = new RecordingPaintRenderingContext2D(new PaintSize(10, 10));
        types["PaintRenderingContext2D"]["fillStyle"].Set!(context, "blue");
        // Overload 1 of fill takes a path and a fill rule.
        types["PaintRenderingContext2D"].Members["fill"][1].Call(context, path, CanvasFillRule.EvenOdd);
        // The point (25, 5) lies inside the rounded rectangle that spans x 20 to 30 and y 0 to 10.
        Assert.Equal(true, types["PaintRenderingContext2D"].Members["isPointInPath"][1].Call(context, path, 25.0, 5.0));
        // The context records each call as text: the colour is normalized to hex, the path lists
        // its subpaths, and the radii form an array.
        Assert.Equal("fillStyle(\"#0000ff\"); fill(Path2D(rect(0, 0, 10, 10), roundRect(20, 0, 10, 10, [2, 3])), \"evenodd\")", String.Join("; ", context.Commands));

        // Resolution 192 over the 96 of one CSS pixel gives a devicePixelRatio of 2.
        var window = new BrowsingContext(new DefaultRenderDevice { Resolution = 192, ViewPortWidth = 800 }).Window;
        Assert.Equal(800, types["Window"]["innerWidth"].Get!(window));
        Assert.Equal(2.0, types["Window"]["devicePixelRatio"].Get!(window));
        Assert.IsType<PaintWorklet>(css["paintWorklet"].Get!(window));
        var div = window.Document.CreateElement("div");
        // The string is parsed as declarations; the unknown bogus is dropped, so the attribute
        // keeps only color.
        types["HTMLElement"]["style"].Set!(div, "color: red; bogus: 1");
        Assert.Equal("color: red;", div.GetAttribute("style"));
        var sheets = Array.Empty<ICssStyleSheet>();
        types["Document"]["adoptedStyleSheets"].Set!(window.Document, sheets);
        Assert.Empty((System.Collections.Generic.IReadOnlyList<ICssStyleSheet>)types["Document"]["adoptedStyleSheets"].Get!(window.Document)!);
    }
}
