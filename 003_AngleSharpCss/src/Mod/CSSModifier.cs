/*
 * Rewrites CSS declaration text so that lengths in rem become px lengths, scaled by the factor
 * given to the constructor. ModifyDeclaration loads the text into one declaration object, created
 * on first use and reused by later calls on the same instance; each call overwrites its text. Each
 * property goes to ModifyProperty, which converts its value with ConvertCSSValue and writes the
 * property back out as text. ConvertCSSValue walks composite values recursively, rebuilding them
 * around the converted parts.
 */
using AngleSharp.Css;
using AngleSharp.Css.Parser;
using AngleSharp.Css.Dom;
using AngleSharp.Css.Values;
using System;
using System.Linq;
using System.Text;


namespace AngleSharp.Css.Mod
{
    public class CSSModifier
    {
        /// <summary>
        /// Pixels per rem; for example, 16 turns 1.5rem into 24px.
        /// </summary>
        private float ScaleFactor;
        private static CssParser CreateParser()
        {
            // The parser takes no options: it keeps unknown declarations, and the one rule read here
            // is valid.
            return new CssParser();
        }
        private ICssStyleDeclaration _DeclarationInstance = null;
        public static bool CheckREM = false;
        public CSSModifier(float scaleFactor)
        {
            ScaleFactor = scaleFactor;
        }
        public string ModifyDeclaration(string originalCssText)
        {
            // Zero factor, or text without a lowercase "rem", skips parsing and only appends a
            // semicolon: "color:red" becomes "color:red;". The check is case-sensitive, so "1REM"
            // also passes through unchanged.
            if (ScaleFactor == 0 || !originalCssText.Contains("rem"))
                return $"{originalCssText};";

            if (_DeclarationInstance == null)
            {
                // The stylesheet and its rule serve only to obtain a style declaration object
                // whose CssText can be reassigned.
                var stylesheet = CreateParser().ParseStyleSheet(".a { color:red; }");
                this._DeclarationInstance = ((ICssStyleRule)stylesheet.Rules.First()).Style;
            }
            try
            {
                // Assigning CssText replaces whatever declarations the previous call left.
                this._DeclarationInstance.CssText = originalCssText;
                StringBuilder sb = new StringBuilder();
                // Output joins each property as "name: value;" with no separator between
                // properties.
                foreach (var item in this._DeclarationInstance.OfType<CssProperty>())
                {
                    sb.Append(ModifyProperty(item));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // The new exception carries the input and the inner exception's text in its
                // message, not as its InnerException.
                throw new Exception($"error modifying {originalCssText}: {ex}");
            }
        }
        private string ModifyProperty(ICssProperty iproperty)
        {
            // Properties with no raw value add nothing to the output.
            if (!(iproperty is CssProperty property))
                return string.Empty;
            var cssValue = property.RawValue;
            if (cssValue == null)
                return string.Empty;
            var name = iproperty.Name;
            var important = iproperty.IsImportant;
            var targetValue = ConvertCSSValue(cssValue).CssText;
            var importantText = important ? " !important" : "";
            return $"{name}: {targetValue}{importantText};";
        }


        private ICssValue ConvertCSSValue(ICssValue cssValue)
        {
            if (cssValue == null)
                return null;

            switch (cssValue)
            {
                // Only the rem unit, in any letter case, is converted. Other units such as em, %
                // or px are returned as the same object.
                case CssMetricValue lengthValue:
                    return lengthValue.UnitString.Equals("rem", StringComparison.OrdinalIgnoreCase)
                        ? new CssMetricValue(lengthValue.Value * ScaleFactor, "px")
                        : lengthValue;

                case CssTupleValue tupleValue:
                    // Each element is converted and the original separator is kept.
                    return new CssTupleValue(tupleValue.Select(ConvertCSSValue).ToArray(), tupleValue.Separator);

                case CssListValue<ICssValue> listValue:
                    return new CssListValue<ICssValue>(listValue.Select(ConvertCSSValue).ToArray());

                case CssShadowValue shadowValue:
                    return new CssShadowValue(
                        shadowValue.IsInset,
                        ConvertCSSValue(shadowValue.OffsetX),
                        ConvertCSSValue(shadowValue.OffsetY),
                        ConvertCSSValue(shadowValue.BlurRadius),
                        ConvertCSSValue(shadowValue.SpreadRadius),
                        shadowValue.Color);

                case CssTranslateValue translateValue:
                    return new CssTranslateValue(
                        ConvertCSSValue(translateValue.ShiftX),
                        ConvertCSSValue(translateValue.ShiftY),
                        ConvertCSSValue(translateValue.ShiftZ),
                        translateValue.Name);

                case CssRadiusValue radiusValue:
                    return new CssRadiusValue(radiusValue.Select(ConvertCSSValue).ToArray());

                case CssShapeValue shapeValue:
                    return new CssShapeValue(
                        ConvertCSSValue(shapeValue.Top),
                        ConvertCSSValue(shapeValue.Right),
                        ConvertCSSValue(shapeValue.Bottom),
                        ConvertCSSValue(shapeValue.Left));
                
                // Rem terms inside calc() are converted recursively through its expression tree.
                case CssCalcValue calcValue:
                    return new CssCalcValue(ConvertCSSValue(calcValue.Expression));

                case CssCalcSubExpression calcSubExpression:
                    return new CssCalcSubExpression(ConvertCSSValue(calcSubExpression.Left), ConvertCSSValue(calcSubExpression.Right));

                default:
                    // Values of any other type, such as keywords and colours, are returned
                    // unchanged.
                    return cssValue;
            }
        }

    }
}
