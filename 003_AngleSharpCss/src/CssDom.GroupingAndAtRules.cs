using System;
using AngleSharp.Css.Dom;
using AngleSharp.Dom;
using AngleSharp.Scripting;

namespace AngleSharp.Css
{
    public static partial class CssDom
    {
        private static void R2(DomRegistry registry)
        {
            // This is a mixin without an interface object, so it has no global name of its own.
            // CSSContainerRule and CSSDocumentRule pull it in through Includes. "cssRules" and
            // "rules" return the same list.
            registry.Mixin<ICssGroupingRule>("CSSGroupingRule")
                .WithoutInterfaceObject()
                .Property<CssRuleType>("type", t => t.Type)
                .Property<String>("cssText", t => t.CssText, (t, v) => t.CssText = v)
                .Property<ICssRule>("parentRule", t => t.Parent)
                .Property<ICssStyleSheet>("parentStyleSheet", t => t.Owner)
                .Property<ICssRuleList>("cssRules", t => t.Rules)
                .Property<ICssRuleList>("rules", t => t.Rules)
                .Method("insertRule", (t, a) => t.Insert(a.Get<String>(0), a.Get<Int32>(1)), new DomSignature(1, false, new[] { typeof(String), typeof(Int32) }))
                .Method("deleteRule", (t, a) => { t.RemoveAt(a.Get<Int32>(0)); }, new DomSignature(1, false, new[] { typeof(Int32) }))
            ;
        }

        private static void R3(DomRegistry registry)
        {
            // This type has no interface object, and both members are read-only.
            registry.Type<ICaretPosition>("CaretPosition")
                .WithoutInterfaceObject()
                .Property<INode>("offsetNode", t => t.Node)
                .Property<Int32>("offset", t => t.Offset)
            ;
        }

        private static void R4(DomRegistry registry)
        {
            // "encoding" maps to CharacterSet.
            registry.Type<ICssCharsetRule>("CSSCharsetRule")
                .Inherits<ICssRule>()
                .Property<String>("encoding", t => t.CharacterSet, (t, v) => t.CharacterSet = v)
            ;
        }

        private static void R5(DomRegistry registry)
        {
            // These are declaration-style accessors like those of CSSFontFaceRule. The priority
            // argument of setProperty is optional and defaults to null.
            registry.Type<ICssColorProfileRule>("CSSColorProfileRule")
                .Inherits<ICssRule>()
                .Property<Int32>("length", t => t.Length)
                .Method("getPropertyValue", (t, a) => t.GetPropertyValue(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("getPropertyPriority", (t, a) => t.GetPropertyPriority(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("setProperty", (t, a) => t.SetProperty(a.Get<String>(0), a.Get<String>(1), a.Get<String>(2, null)), new DomSignature(2, false, new[] { typeof(String), typeof(String), typeof(String) }))
                .Method("removeProperty", (t, a) => t.RemoveProperty(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Property<String>("name", t => t.Name)
            ;
        }

        private static void R6(DomRegistry registry)
        {
            // This rule gets both the condition and the grouping members through the mixins and
            // adds only the container name and query.
            registry.Type<ICssContainerRule>("CSSContainerRule")
                .Inherits<ICssRule>()
                .Includes<ICssConditionRule>()
                .Includes<ICssGroupingRule>()
                .Property<String>("containerName", t => t.ContainerName)
                .Property<String>("containerQuery", t => t.ContainerQuery)
            ;
        }

        private static void R7(DomRegistry registry)
        {
            registry.Type<ICssCounterStyleRule>("CSSCounterStyleRule")
                .Inherits<ICssRule>()
                .Property<String>("name", t => t.Name, (t, v) => t.Name = v)
                .Property<String>("system", t => t.System, (t, v) => t.System = v)
                .Property<String>("symbols", t => t.Symbols, (t, v) => t.Symbols = v)
                .Property<String>("additiveSymbols", t => t.AdditiveSymbols, (t, v) => t.AdditiveSymbols = v)
                .Property<String>("negative", t => t.Negative, (t, v) => t.Negative = v)
                .Property<String>("prefix", t => t.Prefix, (t, v) => t.Prefix = v)
                .Property<String>("suffix", t => t.Suffix, (t, v) => t.Suffix = v)
                .Property<String>("range", t => t.Range, (t, v) => t.Range = v)
                .Property<String>("pad", t => t.Pad, (t, v) => t.Pad = v)
                .Property<String>("speakAs", t => t.SpeakAs, (t, v) => t.SpeakAs = v)
                .Property<String>("fallback", t => t.Fallback, (t, v) => t.Fallback = v)
            ;
        }

        private static void R8(DomRegistry registry)
        {
            // Every member of this rule comes from the two mixins.
            registry.Type<ICssDocumentRule>("CSSDocumentRule")
                .Inherits<ICssRule>()
                .Includes<ICssConditionRule>()
                .Includes<ICssGroupingRule>()
            ;
        }

        private static void R9(DomRegistry registry)
        {
            // "src", "unicodeRange" and "featureSettings" map to Source, Range and Features.
            registry.Type<ICssFontFaceRule>("CSSFontFaceRule")
                .Inherits<ICssRule>()
                .Property<Int32>("length", t => t.Length)
                .Method("getPropertyValue", (t, a) => t.GetPropertyValue(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("getPropertyPriority", (t, a) => t.GetPropertyPriority(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("setProperty", (t, a) => t.SetProperty(a.Get<String>(0), a.Get<String>(1), a.Get<String>(2, null)), new DomSignature(2, false, new[] { typeof(String), typeof(String), typeof(String) }))
                .Method("removeProperty", (t, a) => t.RemoveProperty(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Property<String>("family", t => t.Family, (t, v) => t.Family = v)
                .Property<String>("src", t => t.Source, (t, v) => t.Source = v)
                .Property<String>("style", t => t.Style, (t, v) => t.Style = v)
                .Property<String>("weight", t => t.Weight, (t, v) => t.Weight = v)
                .Property<String>("stretch", t => t.Stretch, (t, v) => t.Stretch = v)
                .Property<String>("unicodeRange", t => t.Range, (t, v) => t.Range = v)
                .Property<String>("variant", t => t.Variant, (t, v) => t.Variant = v)
                .Property<String>("featureSettings", t => t.Features, (t, v) => t.Features = v)
            ;
        }

        private static void R10(DomRegistry registry)
        {
            registry.Type<ICssFontFeatureValuesRule>("CSSFontFeatureValuesRule")
                .Inherits<ICssRule>()
                .Property<String>("fontFamily", t => t.Family, (t, v) => t.Family = v)
            ;
        }

        private static void R11(DomRegistry registry)
        {
            registry.Type<ICssFontPaletteValuesRule>("CSSFontPaletteValuesRule")
                .Inherits<ICssRule>()
                .Property<Int32>("length", t => t.Length)
                .Method("getPropertyValue", (t, a) => t.GetPropertyValue(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("getPropertyPriority", (t, a) => t.GetPropertyPriority(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Method("setProperty", (t, a) => t.SetProperty(a.Get<String>(0), a.Get<String>(1), a.Get<String>(2, null)), new DomSignature(2, false, new[] { typeof(String), typeof(String), typeof(String) }))
                .Method("removeProperty", (t, a) => t.RemoveProperty(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
                .Property<String>("name", t => t.Name)
            ;
        }

        private static void R12(DomRegistry registry)
        {
            // An assignment to "media" is forwarded to the list's mediaText rather than replacing
            // the list.
            registry.Type<ICssImportRule>("CSSImportRule")
                .Inherits<ICssRule>()
                .Property<String>("href", t => t.Href)
                .ForwardingProperty<IMediaList>("media", t => t.Media, "mediaText")
                .Property<ICssStyleSheet>("styleSheet", t => t.Sheet)
            ;
        }

        private static void R13(DomRegistry registry)
        {
            // An assignment to "style" is forwarded to the declaration's cssText.
            registry.Type<ICssKeyframeRule>("CSSKeyframeRule")
                .Inherits<ICssRule>()
                .Property<String>("keyText", t => t.KeyText, (t, v) => t.KeyText = v)
                .ForwardingProperty<ICssStyleDeclaration>("style", t => t.Style, "cssText")
            ;
        }

        private static void R14(DomRegistry registry)
        {
            // Here deleteRule and findRule take a keyframe selector string, whereas the grouping
            // rule's deleteRule takes an index.
            registry.Type<ICssKeyframesRule>("CSSKeyframesRule")
                .Inherits<ICssRule>()
                .Property<String>("name", t => t.Name, (t, v) => t.Name = v)
                .Property<ICssRuleList>("cssRules", t => t.Rules)
                .Property<ICssRuleList>("rules", t => t.Rules)
                .Method("appendRule", (t, a) => { t.Add(a.Get<String>(0)); }, new DomSignature(1, false, new[] { typeof(String) }))
                .Method("deleteRule", (t, a) => { t.Remove(a.Get<String>(0)); }, new DomSignature(1, false, new[] { typeof(String) }))
                .Method("findRule", (t, a) => t.Find(a.Get<String>(0)), new DomSignature(1, false, new[] { typeof(String) }))
            ;
        }
    }
}
