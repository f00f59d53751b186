/*
 * Registers the scripting bindings for CSS style rules, style sheets, supports rules, view
 * transition rules and media query lists with a DomRegistry. Each method maps one interface to its
 * script-visible name and declares its parent type. It then binds properties, methods and event
 * handlers to lambdas that call the underlying .NET members. Method lambdas read their arguments
 * by position, and a DomSignature lists the parameter types.
 */
using AngleSharp.Css.Dom;
using AngleSharp.Css.TypedOm;
using AngleSharp.Dom;
using AngleSharp.Scripting;
using System;

namespace AngleSharp.Css
{
    public static partial class CssDom
    {
        static void R30(DomRegistry registry)
        {
            // Both cssRules and rules are bound to the same Rules getter. selectorText is the only
            // property here given a setter lambda. style is bound with a forwarding property that
            // names its cssText member. styleMap comes from calling GetStyleMap rather than
            // reading a stored property.
            registry.Type<ICssStyleRule>("CSSStyleRule")
                .Inherits<ICssRule>()
                .Property<string>("selectorText", t => t.SelectorText, (t, v) => t.SelectorText = v)
                .ForwardingProperty<ICssStyleDeclaration>("style", t => t.Style, "cssText")
                .Property<ICssRuleList>("cssRules", t => t.Rules)
                .Property<ICssRuleList>("rules", t => t.Rules)
                .Property<IStylePropertyMap>("styleMap", t => t.GetStyleMap())
                ;
        }

        static void R31(DomRegistry registry)
        {
            // insertRule hands the rule text and index straight to Insert, and deleteRule hands
            // its index to RemoveAt. replaceSync and replace each take the whole sheet text as
            // their single string.
            registry.Type<ICssStyleSheet>("CSSStyleSheet")
                .Inherits<IStyleSheet>()
                .Property<ICssRule>("ownerRule", t => t.OwnerRule)
                .Property<ICssRuleList>("cssRules", t => t.Rules)
                .Property<ICssRuleList>("rules", t => t.Rules)
                .Property<ICssStyleSheet>("parentStyleSheet", t => t.Parent)
                .Method("insertRule", (t, a) => t.Insert(a.Get<string>(0), a.Get<int>(1)), new DomSignature(1, false, typeof(string), typeof(int)))
                .Method("deleteRule", (t, a) => t.RemoveAt(a.Get<int>(0)), new DomSignature(1, false, typeof(int)))
                .Method("replaceSync", (t, a) => t.ReplaceSync(a.Get<string>(0)), new DomSignature(1, false, typeof(string)))
                .Method("replace", (t, a) => t.Replace(a.Get<string>(0)), new DomSignature(1, false, typeof(string)))
                ;
        }

        static void R32(DomRegistry registry)
        {
            // No members of its own are added, so the script surface comes from ICssRule plus the
            // included condition-rule and grouping-rule members.
            registry.Type<ICssSupportsRule>("CSSSupportsRule")
                .Inherits<ICssRule>()
                .Includes<ICssConditionRule>()
                .Includes<ICssGroupingRule>()
                ;
        }

        static void R33(DomRegistry registry)
        {
            // setProperty reads a third string argument that falls back to null when the script
            // omits it.
            registry.Type<ICssViewTransitionRule>("CSSViewTransitionRule")
                .Inherits<ICssRule>()
                .Property<int>("length", t => t.Length)
                .Method("getPropertyValue", (t, a) => t.GetPropertyValue(a.Get<string>(0)), new DomSignature(1, false, typeof(string)))
                .Method("getPropertyPriority", (t, a) => t.GetPropertyPriority(a.Get<string>(0)), new DomSignature(1, false, typeof(string)))
                .Method("setProperty", (t, a) => t.SetProperty(a.Get<string>(0), a.Get<string>(1), a.Get<string>(2, null)), new DomSignature(2, false, typeof(string), typeof(string), typeof(string)))
                .Method("removeProperty", (t, a) => t.RemoveProperty(a.Get<string>(0)), new DomSignature(1, false, typeof(string)))
                ;
        }

        static void R34(DomRegistry registry)
        {
            // onchange adds and removes handlers directly on the Changed event, while addListener
            // and removeListener go through the list's own methods.
            registry.Type<IMediaQueryList>("MediaQueryList")
                .Inherits<IEventTarget>()
                .Property<string>("media", t => t.MediaText)
                .Property<bool>("matches", t => t.IsMatched)
                .EventHandler("onchange", (t, h) => t.Changed += h, (t, h) => t.Changed -= h)
                .Method("addListener", (t, a) => t.AddListener(a.Get<DomEventHandler>(0)), new DomSignature(1, false, typeof(DomEventHandler)))
                .Method("removeListener", (t, a) => t.RemoveListener(a.Get<DomEventHandler>(0)), new DomSignature(1, false, typeof(DomEventHandler)))
                ;
        }
    }
}
