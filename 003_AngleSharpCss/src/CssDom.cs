namespace AngleSharp.Css;

using AngleSharp.Css.Dom;
using AngleSharp.Css.Painting;
using AngleSharp.Scripting;
using System;
using System.CodeDom.Compiler;

[GeneratedCode("AngleSharp.Generators", "1.0.0")]
public static partial class CssDom
{
    public static void Register(DomRegistry registry)
    {
        R0(registry);
        R1(registry);
        R2(registry);
        R3(registry);
        R4(registry);
        R5(registry);
        R6(registry);
        R7(registry);
        R8(registry);
        R9(registry);
        R10(registry);
        R11(registry);
        R12(registry);
        R13(registry);
        R14(registry);
        R15(registry);
        R16(registry);
        R17(registry);
        R18(registry);
        R19(registry);
        R20(registry);
        R21(registry);
        R22(registry);
        R23(registry);
        R24(registry);
        R25(registry);
        R26(registry);
        R27(registry);
        R28(registry);
        R29(registry);
        R30(registry);
        R31(registry);
        R32(registry);
        R33(registry);
        R34(registry);
        R35(registry);
        R36(registry);
        R37(registry);
        R38(registry);
        R39(registry);
        R40(registry);
        R41(registry);
        R42(registry);
        R43(registry);
        R44(registry);
        R45(registry);
        R46(registry);
        R47(registry);
        R48(registry);
        R49(registry);
        R50(registry);
        R51(registry);
        R52(registry);
        R53(registry);
        R54(registry);
        R55(registry);
        R56(registry);
        R57(registry);
        R58(registry);
        R59(registry);
        R60(registry);
        R61(registry);
        R62(registry);
        R63(registry);
        R64(registry);
        R65(registry);
        R66(registry);
        R67(registry);
        R68(registry);
        R69(registry);
        R70(registry);
        R71(registry);
        R72(registry);
        R73(registry);
        R74(registry);
        R75(registry);
        R76(registry);
        R77(registry);
        R78(registry);
        R79(registry);
        R80(registry);
        R81(registry);
        R82(registry);
        R83(registry);
        R84(registry);
        R85(registry);
        R86(registry);
        R87(registry);
    }

    private static void R0(DomRegistry registry)
    {
        registry.Namespace("CSS")
            .Static("escape", a => CssHelpers.Escape(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
            .Static("supports", a => CssHelpers.Supports(a.Window, a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(String), typeof(String)))
            .Static("supports", a => CssHelpers.Supports(a.Window, a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
            .StaticProperty<PaintWorklet>("paintWorklet", w => CssHelpers.GetPaintWorklet(w), null)
            .Static("registerProperty", a => { CssHelpers.RegisterProperty(a.Window, a.Get<PropertyDefinition>(0)); return null; }, new DomSignature(1, false, typeof(PropertyDefinition)))
            .Static("number", a => CssHelpers.Number(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("percent", a => CssHelpers.Percent(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("em", a => CssHelpers.Em(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("rem", a => CssHelpers.Rem(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("ex", a => CssHelpers.Ex(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("rex", a => CssHelpers.Rex(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("cap", a => CssHelpers.Cap(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("rcap", a => CssHelpers.Rcap(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("ch", a => CssHelpers.Ch(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("rch", a => CssHelpers.Rch(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("ic", a => CssHelpers.Ic(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("ric", a => CssHelpers.Ric(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("lh", a => CssHelpers.Lh(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("rlh", a => CssHelpers.Rlh(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("vw", a => CssHelpers.Vw(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("vh", a => CssHelpers.Vh(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("vi", a => CssHelpers.Vi(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("vb", a => CssHelpers.Vb(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("vmin", a => CssHelpers.Vmin(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("vmax", a => CssHelpers.Vmax(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("svw", a => CssHelpers.Svw(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("svh", a => CssHelpers.Svh(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("svi", a => CssHelpers.Svi(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("svb", a => CssHelpers.Svb(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("svmin", a => CssHelpers.Svmin(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("svmax", a => CssHelpers.Svmax(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("lvw", a => CssHelpers.Lvw(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("lvh", a => CssHelpers.Lvh(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("lvi", a => CssHelpers.Lvi(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("lvb", a => CssHelpers.Lvb(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("lvmin", a => CssHelpers.Lvmin(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("lvmax", a => CssHelpers.Lvmax(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("dvw", a => CssHelpers.Dvw(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("dvh", a => CssHelpers.Dvh(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("dvi", a => CssHelpers.Dvi(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("dvb", a => CssHelpers.Dvb(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("dvmin", a => CssHelpers.Dvmin(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("dvmax", a => CssHelpers.Dvmax(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("cqw", a => CssHelpers.Cqw(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("cqh", a => CssHelpers.Cqh(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("cqi", a => CssHelpers.Cqi(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("cqb", a => CssHelpers.Cqb(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("cqmin", a => CssHelpers.Cqmin(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("cqmax", a => CssHelpers.Cqmax(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("cm", a => CssHelpers.Cm(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("mm", a => CssHelpers.Mm(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("Q", a => CssHelpers.Q(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("in", a => CssHelpers.In(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("pt", a => CssHelpers.Pt(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("pc", a => CssHelpers.Pc(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("px", a => CssHelpers.Px(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("deg", a => CssHelpers.Deg(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("grad", a => CssHelpers.Grad(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("rad", a => CssHelpers.Rad(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("turn", a => CssHelpers.Turn(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("s", a => CssHelpers.S(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("ms", a => CssHelpers.Ms(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("Hz", a => CssHelpers.Hz(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("kHz", a => CssHelpers.KHz(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("dpi", a => CssHelpers.Dpi(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("dpcm", a => CssHelpers.Dpcm(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("dppx", a => CssHelpers.Dppx(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            .Static("fr", a => CssHelpers.Fr(a.Get<Double>(0)), new DomSignature(1, false, typeof(Double)))
            ;
    }

    private static void R1(DomRegistry registry)
    {
        registry.Mixin<ICssConditionRule>("CSSConditionRule")
            .WithoutInterfaceObject()
            .Property<ICssRuleList>("cssRules", t => t.Rules, null, DomPropertyFlags.None)
            .Property<ICssRuleList>("rules", t => t.Rules, null, DomPropertyFlags.None)
            .Method("insertRule", (t, a) => t.Insert(a.Get<String>(0), a.Get<Int32>(1)), new DomSignature(1, false, typeof(String), typeof(Int32)))
            .Method("deleteRule", (t, a) => t.RemoveAt(a.Get<Int32>(0)), new DomSignature(1, false, typeof(Int32)))
            .Property<CssRuleType>("type", t => t.Type, null, DomPropertyFlags.None)
            .Property<String>("cssText", t => t.CssText, (t, v) => t.CssText = v, DomPropertyFlags.None)
            .Property<ICssRule>("parentRule", t => t.Parent, null, DomPropertyFlags.None)
            .Property<ICssStyleSheet>("parentStyleSheet", t => t.Owner, null, DomPropertyFlags.None)
            .Property<String>("conditionText", t => t.ConditionText, null, DomPropertyFlags.None)
            ;
    }
}
