/*
 * Checks the CSS Typed OM numeric values: parsing text into unit values and math trees, building
 * values through CssHelpers, arithmetic, conversion between units, numeric types and
 * serialization. The tests rely on serialized text (ToString) and on node types to show when an
 * operation folds into a single unit value and when it builds or extends a CssMathSum,
 * CssMathProduct, CssMathMin or CssMathMax. Parse errors surface as a DomException with the Syntax
 * code, while bad arithmetic and unknown units throw ArgumentException.
 */
namespace AngleSharp.Css.Tests;

using AngleSharp.Css.TypedOm;
using AngleSharp.Dom;
using System;
using Xunit;

public class TypedOmNumberTests
{
    /// <summary>
    /// Parsing trims whitespace, works out exponents (-1.5e1px gives -15px) and lowercases units.
    /// It puts parentheses around a product inside a sum and removes a calc that is nested inside
    /// max.
    /// </summary>
    [Theory]
    [InlineData("12", "12")]
    [InlineData(" -1.5e1px ", "-15px")]
    [InlineData("50%", "50%")]
    [InlineData("2.5S", "2.5s")]
    [InlineData("calc(1px + 2px)", "calc(1px + 2px)")]
    [InlineData("calc(10% - 2 * 3em)", "calc(10% - (2 * 3em))")]
    [InlineData("calc((1px + 2px) / 2)", "calc((1px + 2px) / 2)")]
    [InlineData("min(1px, 2%)", "min(1px, 2%)")]
    [InlineData("MAX(1px, calc(2px * 3))", "max(1px, 2px * 3)")]
    [InlineData("clamp(1px, 5vw, 3em)", "clamp(1px, 5vw, 3em)")]
    public void ParseReadsNumbersDimensionsAndMath(String text, String serialized)
    {
        Assert.Equal(serialized, CssNumericValue.Parse(text).ToString());
    }

    [Fact]
    public void ParseBuildsTheMathNodes()
    {
        // Subtraction becomes a sum whose second value is a negate node, and division becomes a
        // product with an invert node.
        var sum = Assert.IsType<CssMathSum>(CssNumericValue.Parse("calc(1px - 2em)"));
        Assert.IsType<CssMathNegate>(sum.Values[1]);
        var product = Assert.IsType<CssMathProduct>(CssNumericValue.Parse("calc(4px / 2)"));
        Assert.IsType<CssMathInvert>(product.Values[1]);
        Assert.IsType<CssMathClamp>(CssNumericValue.Parse("clamp(1px, 2px, 3px)"));
        Assert.IsType<CssMathMin>(CssNumericValue.Parse("min(1px, 2px)"));
        // 1e2% becomes the single unit value 100 with the unit name percent.
        var unit = Assert.IsType<CssUnitValue>(CssNumericValue.Parse("1e2%"));
        Assert.Equal(100, unit.Value);
        Assert.Equal("percent", unit.Unit);
    }

    /// <summary>
    /// Besides empty or lone-unit text, this rejects two values, + without spaces, a missing
    /// operand, clamp with two arguments, an unclosed min, an unknown unit and adding a length to a
    /// time.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData("px")]
    [InlineData("1px 2px")]
    [InlineData("calc(1px+2px)")]
    [InlineData("calc(1px + )")]
    [InlineData("clamp(1px, 2px)")]
    [InlineData("min(1px, 2px")]
    [InlineData("1foo")]
    [InlineData("calc(1px + 1s)")]
    public void ParseRejectsBadText(String text)
    {
        var error = Assert.Throws<DomException>(() => CssNumericValue.Parse(text));
        Assert.Equal(DomError.Syntax, error.Code);
    }

    [Fact]
    public void FactoriesAndArithmetic()
    {
        Assert.Equal("10px", CssHelpers.Px(10).ToString());
        Assert.Equal("0.5", CssHelpers.Number(0.5).ToString());
        Assert.Equal("25%", CssHelpers.Percent(25).ToString());
        Assert.Equal("1q", CssHelpers.Q(1).ToString());
        Assert.Equal("3khz", CssHelpers.KHz(3).ToString());

        // Adding the same unit folds to one value (1px + 2px gives 3px). Different units make a
        // sum instead.
        Assert.Equal("3px", CssHelpers.Px(1).Add(CssHelpers.Px(2)).ToString());
        Assert.Equal("calc(1px + 2em)", CssHelpers.Px(1).Add(CssHelpers.Em(2)).ToString());
        // Subtracting negates the right side into a negative unit value inside a sum, giving +
        // -2em rather than a minus.
        Assert.Equal("calc(1px + -2em)", CssHelpers.Px(1).Sub(CssHelpers.Em(2)).ToString());
        Assert.Equal("6px", CssHelpers.Px(2).Mul(CssHelpers.Number(3)).ToString());
        Assert.Equal("calc(2px * 3em)", CssHelpers.Px(2).Mul(CssHelpers.Em(3)).ToString());
        Assert.Equal("2px", CssHelpers.Px(4).Div(CssHelpers.Number(2)).ToString());
        // min and max fold like addition: matching units give one value, and mixed units keep a
        // min or max node.
        Assert.Equal("1px", CssHelpers.Px(1).Min(CssHelpers.Px(2)).ToString());
        Assert.Equal("max(1px, 2em)", CssHelpers.Px(1).Max(CssHelpers.Em(2)).ToString());
        // Equals takes several values and is true only when every one equals the receiver.
        Assert.True(CssHelpers.Px(1).Equals(CssHelpers.Px(1), CssHelpers.Px(1)));
        Assert.False(CssHelpers.Px(1).Equals(CssHelpers.Px(1), CssHelpers.Cm(1)));
    }

    [Fact]
    public void ToConvertsAndTypeCombines()
    {
        // Converting between absolute units uses fixed ratios: 1in is 96px, 0.5turn is 180deg, and
        // the sum 0.5s + 500ms gives 1000ms.
        Assert.Equal("96px", CssHelpers.In(1).To("px").ToString());
        Assert.Equal("180deg", CssHelpers.Turn(0.5).To("deg").ToString());
        Assert.Equal("1000ms", CssNumericValue.Parse("calc(0.5s + 500ms)").To("ms").ToString());
        // ToSum with a list of units gives one term per unit in that order. Converting px to
        // seconds throws because the types differ.
        Assert.Equal("calc(1in + 2em)", CssHelpers.In(1).Add(CssHelpers.Em(2)).ToSum("in", "em").ToString());
        Assert.Throws<ArgumentException>(() => CssHelpers.Px(1).To("s"));

        // px times px is a length squared: the type holds one entry with power 2 and no time
        // entry.
        var type = CssHelpers.Px(2).Mul(CssHelpers.Px(3)).Type();
        Assert.Equal(2, type.Length);
        Assert.Null(type.Time);
        // Dividing a number by seconds gives time to the power -1.
        Assert.Equal(-1, CssHelpers.Number(1).Div(CssHelpers.S(2)).Type().Time);
    }

    [Fact]
    public void ArithmeticSplicesOnlyThisTimeIsInSecondsAndZeroLengthsArePx()
    {
        // ToSum with no units puts a time in seconds, so 500ms becomes calc(0.5s).
        Assert.Equal("calc(1s)", CssHelpers.S(1).ToSum().ToString());
        Assert.Equal("calc(0.5s)", CssHelpers.Ms(500).ToSum().ToString());
        // A min or max receiver takes the new value into its own list instead of nesting a new
        // node.
        Assert.Equal("min(1px, 1em, 2px)", new CssMathMin(CssHelpers.Px(1), CssHelpers.Em(1)).Min(CssHelpers.Px(2)).ToString());
        Assert.Equal("max(1px, 1em, 2px)", new CssMathMax(CssHelpers.Px(1), CssHelpers.Em(1)).Max(CssHelpers.Px(2)).ToString());
        // Adding a sum to a unit value nests it in parentheses, but a sum receiver takes the new
        // term into its own list (next line). Products nest the same way.
        Assert.Equal("calc(1px + (2px + 1em))", CssHelpers.Px(1).Add(new CssMathSum(CssHelpers.Px(2), CssHelpers.Em(1))).ToString());
        Assert.Equal("calc(1px + 2px + 1em)", new CssMathSum(CssHelpers.Px(1), CssHelpers.Px(2)).Add(CssHelpers.Em(1)).ToString());
        Assert.Equal("calc(1px * (2px * 1em))", CssHelpers.Px(1).Mul(new CssMathProduct(CssHelpers.Px(2), CssHelpers.Em(1))).ToString());

        // A unitless 0 for width is read as a length of 0px, while for opacity it stays a plain
        // number.
        var width = Assert.IsType<CssUnitValue>(CssStyleValue.Parse("width", "0"));
        Assert.Equal((0d, "px"), (width.Value, width.Unit));
        Assert.Equal("number", Assert.IsType<CssUnitValue>(CssStyleValue.Parse("opacity", "0")).Unit);
        // translate(0, 10px) puts 10 at row 1, column 3 of the matrix, the y-translation cell of a
        // 4x4 matrix indexed from zero.
        Assert.Equal(10, Assert.IsType<CssTransformValue>(CssStyleValue.Parse("transform", "translate(0, 10px)")).ToMatrix()[1, 3]);
    }

    /// <summary>
    /// Adding a length to a time, building a sum of a length and an angle, or naming an unknown
    /// unit all throw ArgumentException.
    /// </summary>
    [Fact]
    public void MismatchedTypesCannotBeAdded()
    {
        Assert.Throws<ArgumentException>(() => CssHelpers.Px(1).Add(CssHelpers.S(1)));
        Assert.Throws<ArgumentException>(() => new CssMathSum(CssHelpers.Px(1), CssHelpers.Deg(1)));
        Assert.Throws<ArgumentException>(() => new CssUnitValue(1, "parsec"));
    }

    [Fact]
    public void MathNodesSerialize()
    {
        Assert.Equal("calc(-1px)", new CssMathNegate(CssHelpers.Px(1)).ToString());
        // An invert is written as 1 divided by its value. A negate puts a minus sign on its value,
        // both inside calc.
        Assert.Equal("calc(1 / 2px)", new CssMathInvert(CssHelpers.Px(2)).ToString());
        Assert.Equal("calc(1px * 2)", new CssMathProduct(CssHelpers.Px(1), CssHelpers.Number(2)).ToString());
        Assert.Equal("clamp(1px, 2em, 3px)", new CssMathClamp(CssHelpers.Px(1), CssHelpers.Em(2), CssHelpers.Px(3)).ToString());
        // Inside min, a nested sum is written without its own calc or parentheses.
        Assert.Equal("min(1px, 2em + 3px)", new CssMathMin(CssHelpers.Px(1), new CssMathSum(CssHelpers.Em(2), CssHelpers.Px(3))).ToString());
    }
}
