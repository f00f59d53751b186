/*
 * Registers CSS object model interfaces with a DomRegistry, so that script code sees each
 * AngleSharp interface under a CSSOM name. Each method takes the registry, calls Type with the
 * interface and its script name, then chains Inherits or Includes for shared members and adds
 * properties, methods and indexers. Those members are lambdas that read or write the wrapped
 * object. The methods share no state except the registry passed to them.
 */
using AngleSharp;
using AngleSharp.Css;
using AngleSharp.Css.Dom;
using AngleSharp.Dom;
using AngleSharp.Scripting;

namespace AngleSharp.Css
{
    public static partial class CssDom
    {
        private static void R15(DomRegistry registry)
        {
            // Both members get a getter only, so scripts can read name and statement but not
            // assign them. Includes adds the grouping-rule members next to those inherited from
            // CSSRule.
            registry.Type<ICssLayerRule>("CSSLayerRule")
				.Inherits<ICssRule>()
				.Includes<ICssGroupingRule>()
				.Property<string>("name", t => t.Name)
				.Property<bool>("statement", t => t.IsStatement);
        }

        private static void R16(DomRegistry registry)
        {
            registry.Type<ICssMarginRule>("CSSMarginRule")
				.Inherits<ICssRule>()
				.Property<string>("name", t => t.Name)
				.ForwardingProperty<ICssStyleDeclaration>("style", t => t.Style, "cssText");
        }

        private static void R17(DomRegistry registry)
        {
            // Here the forwarding target is mediaText, not cssText, so assigning to media goes
            // through the media list's text. The rule takes members from both the condition and
            // the grouping interfaces.
            registry.Type<ICssMediaRule>("CSSMediaRule")
				.Inherits<ICssRule>()
				.Includes<ICssConditionRule>()
				.Includes<ICssGroupingRule>()
				.ForwardingProperty<IMediaList>("media", t => t.Media, "mediaText");
        }

        private static void R18(DomRegistry registry)
        {
            // The script name namespaceURI maps to the differently cased NamespaceUri, and both
            // members are read-only.
            registry.Type<ICssNamespaceRule>("CSSNamespaceRule")
				.Inherits<ICssRule>()
				.Property<string>("namespaceURI", t => t.NamespaceUri)
				.Property<string>("prefix", t => t.Prefix);
        }

        private static void R19(DomRegistry registry)
        {
            // selectorText is the only member here with a setter lambda, so assigning it from
            // script writes back to SelectorText.
            registry.Type<ICssPageRule>("CSSPageRule")
				.Inherits<ICssRule>()
				.Property<string>("selectorText", t => t.SelectorText, (t, v) => t.SelectorText = v)
				.ForwardingProperty<ICssStyleDeclaration>("style", t => t.Style, "cssText");
        }

        private static void R20(DomRegistry registry)
        {
            registry.Type<ICssPositionTryRule>("CSSPositionTryRule")
				.Inherits<ICssRule>()
				.Property<string>("name", t => t.Name)
				.ForwardingProperty<ICssStyleDeclaration>("style", t => t.Style, "cssText");
        }

        private static void R21(DomRegistry registry)
        {
            // CSSProperty is the only type in this file registered with WithoutInterfaceObject.
            // value and important are writable, while name is read-only.
            registry.Type<ICssProperty>("CSSProperty")
				.WithoutInterfaceObject()
				.Property<string>("name", t => t.Name)
				.Property<string>("value", t => t.Value, (t, v) => t.Value = v)
				.Property<bool>("important", t => t.IsImportant, (t, v) => t.IsImportant = v);
        }

        private static void R22(DomRegistry registry)
        {
            // setProperty declares three string parameters but its signature starts with 2, and
            // the third argument is read with a null default. A call such as setProperty("color",
            // "red") therefore passes a null priority.
            registry.Type<ICssPropertyRule>("CSSPropertyRule")
				.Inherits<ICssRule>()
				.Property<int>("length", t => t.Length)
				.Method("getPropertyValue", (t, a) => t.GetPropertyValue(a.Get<string>(0)), new DomSignature(1, false, [typeof(string)]))
				.Method("getPropertyPriority", (t, a) => t.GetPropertyPriority(a.Get<string>(0)), new DomSignature(1, false, [typeof(string)]))
				.Method("setProperty", (t, a) => t.SetProperty(a.Get<string>(0), a.Get<string>(1), a.Get<string>(2, null)), new DomSignature(2, false, [typeof(string), typeof(string), typeof(string)]))
				.Method("removeProperty", (t, a) => t.RemoveProperty(a.Get<string>(0)), new DomSignature(1, false, [typeof(string)]))
				.Property<string>("name", t => t.Name)
				.Property<string>("syntax", t => t.Syntax)
				.Property<bool>("inherits", t => t.Inherits)
				.Property<string>("initialValue", t => t.InitialValue);
        }

        private static void R23(DomRegistry registry)
        {
            // Unlike the rule types, this inherits IEventTarget. Its style is a plain property,
            // not a forwarding one as in R16, R19 and R20.
            registry.Type<ICssPseudoElement>("CSSPseudoElement")
				.Inherits<IEventTarget>()
				.Property<string>("type", t => t.Type)
				.Property<ICssStyleDeclaration>("style", t => t.Style);
        }

        private static void R24(DomRegistry registry)
        {
            // item and getByType both go through the indexer, with an int and a string key.
            // Indexer and Collection reuse the int form, so numeric access, item(i) and
            // enumeration up to Length return the same entries.
            registry.Type<ICssPseudoElementList>("CSSPseudoElementList")
				.Property<int>("length", t => t.Length)
				.Method("item", (t, a) => t[a.Get<int>(0)], new DomSignature(1, false, [typeof(int)]))
				.Method("getByType", (t, a) => t[a.Get<string>(0)], new DomSignature(1, false, [typeof(string)]))
				.Indexer((t, i) => t[i])
				.Collection(t => t.Length, (t, i) => t[i]);
        }

        private static void R25(DomRegistry registry)
        {
            // parentRule reads Parent and parentStyleSheet reads Owner. cssText is the only member
            // here with a setter.
            registry.Type<ICssRule>("CSSRule")
				.Property<CssRuleType>("type", t => t.Type)
				.Property<string>("cssText", t => t.CssText, (t, v) => t.CssText = v)
				.Property<ICssRule>("parentRule", t => t.Parent)
				.Property<ICssStyleSheet>("parentStyleSheet", t => t.Owner);
        }

        private static void R26(DomRegistry registry)
        {
            // As with CSSPseudoElementList, item, numeric indexing and enumeration all use the
            // same int indexer, bounded by Length.
            registry.Type<ICssRuleList>("CSSRuleList")
				.Method("item", (t, a) => t[a.Get<int>(0)], new DomSignature(1, false, [typeof(int)]))
				.Property<int>("length", t => t.Length)
				.Indexer((t, i) => t[i])
				.Collection(t => t.Length, (t, i) => t[i]);
        }

        private static void R27(DomRegistry registry)
        {
            // scopeText has a setter, so a script assignment writes ScopeText directly.
            registry.Type<ICssScopeRule>("CSSScopeRule")
				.Inherits<ICssRule>()
				.Includes<ICssGroupingRule>()
				.Property<string>("scopeText", t => t.ScopeText, (t, v) => t.ScopeText = v);
        }

        private static void R28(DomRegistry registry)
        {
            // Registers no members of its own, only those from CSSRule and the grouping interface.
            registry.Type<ICssStartingStyleRule>("CSSStartingStyleRule")
				.Inherits<ICssRule>()
				.Includes<ICssGroupingRule>();
        }

        /// <summary>
        /// The declaration methods here match those on CSSPropertyRule in R22, including
        /// setProperty's optional third argument.
        /// </summary>
        private static void R29(DomRegistry registry)
        {
            // The style of CSSStyleRule, CSSPageRule and CSSMarginRule forwards to cssText here.
            registry.Type<ICssStyleDeclaration>("CSSStyleDeclaration")
				.Property<string>("cssText", t => t.CssText, (t, v) => t.CssText = v)
				.Property<int>("length", t => t.Length)
				.Property<ICssRule>("parentRule", t => t.Parent)
				.Method("getPropertyValue", (t, a) => t.GetPropertyValue(a.Get<string>(0)), new DomSignature(1, false, [typeof(string)]))
				.Method("getPropertyPriority", (t, a) => t.GetPropertyPriority(a.Get<string>(0)), new DomSignature(1, false, [typeof(string)]))
				.Method("setProperty", (t, a) => t.SetProperty(a.Get<string>(0), a.Get<string>(1), a.Get<string>(2, null)), new DomSignature(2, false, [typeof(string), typeof(string), typeof(string)]))
				.Method("removeProperty", (t, a) => t.RemoveProperty(a.Get<string>(0)), new DomSignature(1, false, [typeof(string)]));
        }
    }
}
