namespace AngleSharp.Css;

using AngleSharp.Attributes;
using AngleSharp.Css.Dom;
using AngleSharp.Css.Painting;
using AngleSharp.Css.TypedOm;
using AngleSharp.Css.Values;
using AngleSharp.Dom;
using System;

/// <summary>
/// The CSS namespace of script: CSS.escape, CSS.supports, CSS.registerProperty,
/// CSS.paintWorklet and the factories of unit values such as CSS.px(10).
/// </summary>
[DomName("CSS")]
public static class CssHelpers
{
    /// <summary>
    /// Escapes the text so that it can be used as a CSS identifier.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <returns>The escaped identifier.</returns>
    public static String Escape(String text) => CssUtilities.Escape(text);

    /// <summary>
    /// Tests whether the value is valid for the property.
    /// </summary>
    public static Boolean Supports(IWindow window, String property, String value)
    {
        var declaration = new CssStyleDeclaration(window.Document.Context);
        declaration.SetProperty(property, value);
        return declaration.Length == 1;
    }

    /// <summary>
    /// Tests a @supports condition, or a declaration without its parentheses.
    /// </summary>
    public static Boolean Supports(IWindow window, String conditionText) =>
        SupportsCondition.Evaluate(conditionText, window.Document.Context) ||
        SupportsCondition.Evaluate($"({conditionText})", window.Document.Context);

    /// <summary>
    /// Gets the paint worklet of the window's document.
    /// </summary>
    public static PaintWorklet GetPaintWorklet(IWindow window) => PaintWorklet.For(window.Document);

    /// <summary>
    /// Registers a custom property for the window's document.
    /// </summary>
    /// <exception cref="DomException">SyntaxError for a name that is no custom property name, a
    /// syntax that does not parse or an initial value that does not fit it;
    /// InvalidModificationError for a name registered before.</exception>
    public static void RegisterProperty(IWindow window, PropertyDefinition definition)
    {
        // A name registered before is told of before the syntax is read.
        if (CssScriptPropertyRegistrations.Get(window.Document)?.Contains(definition.Name) == true)
        {
            throw new DomException(DomError.InvalidModification);
        }

        var syntax = CssPropertyRegistration.IsCustomPropertyName(definition.Name) ? CssPropertySyntax.Parse(definition.Syntax) : null;
        var registration = syntax is null ? null : CssPropertyRegistration.Create(definition.Name, syntax, definition.Inherits, definition.InitialValue, CssPropertyRegistrationOrigin.Script);

        if (registration is null)
        {
            throw new DomException(DomError.Syntax);
        }
        else if (!CssScriptPropertyRegistrations.TryAdd(window.Document, registration))
        {
            throw new DomException(DomError.InvalidModification);
        }
    }

    /// <summary>CSS.number(): a value in number.</summary>
    public static CssUnitValue Number(Double value) => new(value, "number");

    /// <summary>CSS.percent(): a value in percent.</summary>
    public static CssUnitValue Percent(Double value) => new(value, "percent");

    /// <summary>CSS.em(): a value in em.</summary>
    public static CssUnitValue Em(Double value) => new(value, "em");

    /// <summary>CSS.rem(): a value in rem.</summary>
    public static CssUnitValue Rem(Double value) => new(value, "rem");

    /// <summary>CSS.ex(): a value in ex.</summary>
    public static CssUnitValue Ex(Double value) => new(value, "ex");

    /// <summary>CSS.rex(): a value in rex.</summary>
    public static CssUnitValue Rex(Double value) => new(value, "rex");

    /// <summary>CSS.cap(): a value in cap.</summary>
    public static CssUnitValue Cap(Double value) => new(value, "cap");

    /// <summary>CSS.rcap(): a value in rcap.</summary>
    public static CssUnitValue Rcap(Double value) => new(value, "rcap");

    /// <summary>CSS.ch(): a value in ch.</summary>
    public static CssUnitValue Ch(Double value) => new(value, "ch");

    /// <summary>CSS.rch(): a value in rch.</summary>
    public static CssUnitValue Rch(Double value) => new(value, "rch");

    /// <summary>CSS.ic(): a value in ic.</summary>
    public static CssUnitValue Ic(Double value) => new(value, "ic");

    /// <summary>CSS.ric(): a value in ric.</summary>
    public static CssUnitValue Ric(Double value) => new(value, "ric");

    /// <summary>CSS.lh(): a value in lh.</summary>
    public static CssUnitValue Lh(Double value) => new(value, "lh");

    /// <summary>CSS.rlh(): a value in rlh.</summary>
    public static CssUnitValue Rlh(Double value) => new(value, "rlh");

    /// <summary>CSS.vw(): a value in vw.</summary>
    public static CssUnitValue Vw(Double value) => new(value, "vw");

    /// <summary>CSS.vh(): a value in vh.</summary>
    public static CssUnitValue Vh(Double value) => new(value, "vh");

    /// <summary>CSS.vi(): a value in vi.</summary>
    public static CssUnitValue Vi(Double value) => new(value, "vi");

    /// <summary>CSS.vb(): a value in vb.</summary>
    public static CssUnitValue Vb(Double value) => new(value, "vb");

    /// <summary>CSS.vmin(): a value in vmin.</summary>
    public static CssUnitValue Vmin(Double value) => new(value, "vmin");

    /// <summary>CSS.vmax(): a value in vmax.</summary>
    public static CssUnitValue Vmax(Double value) => new(value, "vmax");

    /// <summary>CSS.svw(): a value in svw.</summary>
    public static CssUnitValue Svw(Double value) => new(value, "svw");

    /// <summary>CSS.svh(): a value in svh.</summary>
    public static CssUnitValue Svh(Double value) => new(value, "svh");

    /// <summary>CSS.svi(): a value in svi.</summary>
    public static CssUnitValue Svi(Double value) => new(value, "svi");

    /// <summary>CSS.svb(): a value in svb.</summary>
    public static CssUnitValue Svb(Double value) => new(value, "svb");

    /// <summary>CSS.svmin(): a value in svmin.</summary>
    public static CssUnitValue Svmin(Double value) => new(value, "svmin");

    /// <summary>CSS.svmax(): a value in svmax.</summary>
    public static CssUnitValue Svmax(Double value) => new(value, "svmax");

    /// <summary>CSS.lvw(): a value in lvw.</summary>
    public static CssUnitValue Lvw(Double value) => new(value, "lvw");

    /// <summary>CSS.lvh(): a value in lvh.</summary>
    public static CssUnitValue Lvh(Double value) => new(value, "lvh");

    /// <summary>CSS.lvi(): a value in lvi.</summary>
    public static CssUnitValue Lvi(Double value) => new(value, "lvi");

    /// <summary>CSS.lvb(): a value in lvb.</summary>
    public static CssUnitValue Lvb(Double value) => new(value, "lvb");

    /// <summary>CSS.lvmin(): a value in lvmin.</summary>
    public static CssUnitValue Lvmin(Double value) => new(value, "lvmin");

    /// <summary>CSS.lvmax(): a value in lvmax.</summary>
    public static CssUnitValue Lvmax(Double value) => new(value, "lvmax");

    /// <summary>CSS.dvw(): a value in dvw.</summary>
    public static CssUnitValue Dvw(Double value) => new(value, "dvw");

    /// <summary>CSS.dvh(): a value in dvh.</summary>
    public static CssUnitValue Dvh(Double value) => new(value, "dvh");

    /// <summary>CSS.dvi(): a value in dvi.</summary>
    public static CssUnitValue Dvi(Double value) => new(value, "dvi");

    /// <summary>CSS.dvb(): a value in dvb.</summary>
    public static CssUnitValue Dvb(Double value) => new(value, "dvb");

    /// <summary>CSS.dvmin(): a value in dvmin.</summary>
    public static CssUnitValue Dvmin(Double value) => new(value, "dvmin");

    /// <summary>CSS.dvmax(): a value in dvmax.</summary>
    public static CssUnitValue Dvmax(Double value) => new(value, "dvmax");

    /// <summary>CSS.cqw(): a value in cqw.</summary>
    public static CssUnitValue Cqw(Double value) => new(value, "cqw");

    /// <summary>CSS.cqh(): a value in cqh.</summary>
    public static CssUnitValue Cqh(Double value) => new(value, "cqh");

    /// <summary>CSS.cqi(): a value in cqi.</summary>
    public static CssUnitValue Cqi(Double value) => new(value, "cqi");

    /// <summary>CSS.cqb(): a value in cqb.</summary>
    public static CssUnitValue Cqb(Double value) => new(value, "cqb");

    /// <summary>CSS.cqmin(): a value in cqmin.</summary>
    public static CssUnitValue Cqmin(Double value) => new(value, "cqmin");

    /// <summary>CSS.cqmax(): a value in cqmax.</summary>
    public static CssUnitValue Cqmax(Double value) => new(value, "cqmax");

    /// <summary>CSS.cm(): a value in cm.</summary>
    public static CssUnitValue Cm(Double value) => new(value, "cm");

    /// <summary>CSS.mm(): a value in mm.</summary>
    public static CssUnitValue Mm(Double value) => new(value, "mm");

    /// <summary>CSS.Q(): a value in q.</summary>
    public static CssUnitValue Q(Double value) => new(value, "q");

    /// <summary>CSS.in(): a value in in.</summary>
    public static CssUnitValue In(Double value) => new(value, "in");

    /// <summary>CSS.pt(): a value in pt.</summary>
    public static CssUnitValue Pt(Double value) => new(value, "pt");

    /// <summary>CSS.pc(): a value in pc.</summary>
    public static CssUnitValue Pc(Double value) => new(value, "pc");

    /// <summary>CSS.px(): a value in px.</summary>
    public static CssUnitValue Px(Double value) => new(value, "px");

    /// <summary>CSS.deg(): a value in deg.</summary>
    public static CssUnitValue Deg(Double value) => new(value, "deg");

    /// <summary>CSS.grad(): a value in grad.</summary>
    public static CssUnitValue Grad(Double value) => new(value, "grad");

    /// <summary>CSS.rad(): a value in rad.</summary>
    public static CssUnitValue Rad(Double value) => new(value, "rad");

    /// <summary>CSS.turn(): a value in turn.</summary>
    public static CssUnitValue Turn(Double value) => new(value, "turn");

    /// <summary>CSS.s(): a value in s.</summary>
    public static CssUnitValue S(Double value) => new(value, "s");

    /// <summary>CSS.ms(): a value in ms.</summary>
    public static CssUnitValue Ms(Double value) => new(value, "ms");

    /// <summary>CSS.Hz(): a value in hz.</summary>
    public static CssUnitValue Hz(Double value) => new(value, "hz");

    /// <summary>CSS.kHz(): a value in khz.</summary>
    public static CssUnitValue KHz(Double value) => new(value, "khz");

    /// <summary>CSS.dpi(): a value in dpi.</summary>
    public static CssUnitValue Dpi(Double value) => new(value, "dpi");

    /// <summary>CSS.dpcm(): a value in dpcm.</summary>
    public static CssUnitValue Dpcm(Double value) => new(value, "dpcm");

    /// <summary>CSS.dppx(): a value in dppx.</summary>
    public static CssUnitValue Dppx(Double value) => new(value, "dppx");

    /// <summary>CSS.fr(): a value in fr.</summary>
    public static CssUnitValue Fr(Double value) => new(value, "fr");
}
