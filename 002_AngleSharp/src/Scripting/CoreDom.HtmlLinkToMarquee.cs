/*
 * These methods register how script code sees four HTML element interfaces in a DomRegistry. Each
 * call gives the script-visible type name, the parent interface it inherits from, and script
 * property names mapped to getter and setter lambdas on the element. Collection properties pass
 * null for the setter and carry a DomPropertyFlags value. Each method only adds to the registry it
 * is given and does not depend on the others.
 */
namespace AngleSharp.Scripting
{
    using global::System;
    using global::System.Collections.Generic;
    using global::AngleSharp;
    using global::AngleSharp.Dom;
    using global::AngleSharp.Html.Dom;

    public static partial class CoreDom
    {
        private static void R50(DomRegistry registry)
        {
            // Link also includes ILinkStyle and ILinkImport. Several script names differ from the
            // C# members, such as "rev" mapping to ReverseRelation and "nonce" to NumberUsedOnce,
            // so only the lambda side may follow a C# rename.
            registry.Type<IHtmlLinkElement>("HTMLLinkElement").Inherits<IHtmlElement>().Includes<ILinkStyle>().Includes<ILinkImport>()
                .Property("disabled", t => t.IsDisabled, (t, v) => t.IsDisabled = v)
                .Property("href", t => t.Href, (t, v) => t.Href = v)
                .Property("rel", t => t.Relation, (t, v) => t.Relation = v)
                .Property("rev", t => t.ReverseRelation, (t, v) => t.ReverseRelation = v)
                .Property("relList", t => t.RelationList, null, DomPropertyFlags.SameObject)
                .Property("media", t => t.Media, (t, v) => t.Media = v)
                .Property("hreflang", t => t.TargetLanguage, (t, v) => t.TargetLanguage = v)
                .Property("type", t => t.Type, (t, v) => t.Type = v)
                .Property("sizes", t => t.Sizes, null, DomPropertyFlags.SameObject)
                .Property("integrity", t => t.Integrity, (t, v) => t.Integrity = v)
                .Property("crossOrigin", t => t.CrossOrigin, (t, v) => t.CrossOrigin = v)
                .Property("nonce", t => t.NumberUsedOnce, (t, v) => t.NumberUsedOnce = v);
        }

        private static void R51(DomRegistry registry)
        {
            registry.Type<IHtmlListItemElement>("HTMLLIElement").Inherits<IHtmlElement>()
                .Property("value", t => t.Value, (t, v) => t.Value = v);
        }

        private static void R52(DomRegistry registry)
        {
            // areas is flagged SameObject while images passes None, so the two collections are
            // registered with different flags.
            registry.Type<IHtmlMapElement>("HTMLMapElement").Inherits<IHtmlElement>()
                .Property("name", t => t.Name, (t, v) => t.Name = v)
                .Property("areas", t => t.Areas, null, DomPropertyFlags.SameObject)
                .Property("images", t => t.Images, null, DomPropertyFlags.None);
        }

        private static void R53(DomRegistry registry)
        {
            // These script names are case-sensitive, so scripts must use exactly these spellings.
            registry.Type<IHtmlMarqueeElement>("HTMLMarqueeElement").Inherits<IHtmlElement>()
                .Property("scrollAmount", t => t.ScrollAmount, (t, v) => t.ScrollAmount = v)
                .Property("scrollDelay", t => t.ScrollDelay, (t, v) => t.ScrollDelay = v)
                .Property("loop", t => t.Loop, (t, v) => t.Loop = v);
        }
    }
}
