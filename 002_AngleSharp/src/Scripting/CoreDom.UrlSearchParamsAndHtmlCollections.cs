/*
 * Registers script bindings with a DomRegistry for URLSearchParams and for HTMLCollection over
 * nine element types. Each private method chains calls on the builder returned by
 * registry.Type<T>. Each call maps a script-visible name to a lambda that reads positional
 * arguments with a.Get<T>(index) and forwards them to the matching .NET member. Every
 * DomSignature's count and type list match what its lambda reads. The nine HTMLCollection
 * registrations differ only in element type and all use the same script name.
 */
using System;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;

namespace AngleSharp.Scripting
{
    public static partial class CoreDom
    {
        /// <summary>
        /// Binds two constructors, with no arguments or one string, and twelve methods, each
        /// forwarding its unpacked arguments unchanged to the UrlSearchParams member of the same
        /// meaning.
        /// </summary>
        private static void R193(DomRegistry registry)
        {
            // forEach reads argument 0 as an Action<String, String, UrlSearchParams>, and its
            // signature declares that same delegate type; changing one without the other breaks
            // the match between declared and read types.
            registry.Type<UrlSearchParams>("URLSearchParams")
                .Constructor(a => new UrlSearchParams(), new DomSignature())
                .Constructor(a => new UrlSearchParams(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
                .Method("append", (t, a) => t.Append(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(String), typeof(String)))
                .Method("delete", (t, a) => t.Delete(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
                .Method("get", (t, a) => t.Get(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
                .Method("getAll", (t, a) => t.GetAll(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
                .Method("has", (t, a) => t.Has(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
                .Method("set", (t, a) => t.Set(a.Get<String>(0), a.Get<String>(1)), new DomSignature(2, false, typeof(String), typeof(String)))
                .Method("sort", (t, a) => t.Sort(), new DomSignature())
                .Method("entries", (t, a) => t.Entries(), new DomSignature())
                .Method("keys", (t, a) => t.Keys(), new DomSignature())
                .Method("values", (t, a) => t.Values(), new DomSignature())
                .Method("forEach", (t, a) => t.ForEach(a.Get<Action<String, String, UrlSearchParams>>(0)), new DomSignature(1, false, typeof(Action<String, String, UrlSearchParams>)))
                .Method("toString", (t, a) => t.ToString(), new DomSignature())
                ;
        }

        /// <summary>
        /// Binds the general IElement collection, the template the following registrations repeat.
        /// </summary>
        private static void R194(DomRegistry registry)
        {
            // item and the plain indexer both resolve through t[int], and namedItem and the named
            // indexer both through t[string], so the method form and the bracket form return the
            // same element. For example, item(2) reads argument 0 as the Int32 2 and returns t[2],
            // as the indexer does for index 2. Unlike the other collection registrations,
            // NamedIndexer here is called without an explicit element type argument.
            registry.Type<IHtmlCollection<IElement>>("HTMLCollection")
                .Property("length", t => t.Length)
                .Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32)))
                .Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String)))
                .Indexer((t, i) => t[i])
                .Collection(t => t.Length, (t, i) => t[i]).NamedIndexer((t, n) => t[n])
                ;
        }

        /// <summary>
        /// Same binding as the IElement collection, but for anchor elements.
        /// </summary>
        private static void R195(DomRegistry registry)
        {
            // The element type appears twice, in Type<> and in NamedIndexer<>; both must name the
            // same interface for the named lookup to return the registered element type.
            registry.Type<IHtmlCollection<IHtmlAnchorElement>>("HTMLCollection")
                .Property("length", t => t.Length)
                .Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32)))
                .Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String)))
                .Indexer((t, i) => t[i])
                .Collection(t => t.Length, (t, i) => t[i]).NamedIndexer<IHtmlAnchorElement>((t, n) => t[n])
                ;
        }

        /// <summary>
        /// Area-element collection, following the same pattern.
        /// </summary>
        private static void R196(DomRegistry registry)
        {
            // Collection receives the same Length and t[i] pair that backs length and item, so
            // positional access stays consistent across all three forms.
            registry.Type<IHtmlCollection<IHtmlAreaElement>>("HTMLCollection")
                .Property("length", t => t.Length)
                .Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32)))
                .Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String)))
                .Indexer((t, i) => t[i])
                .Collection(t => t.Length, (t, i) => t[i]).NamedIndexer<IHtmlAreaElement>((t, n) => t[n])
                ;
        }

        /// <summary>
        /// Collection of general HTML elements.
        /// </summary>
        private static void R197(DomRegistry registry)
        {
            // Registered under the name "HTMLCollection", which it shares with the other eight
            // collection types.
            registry.Type<IHtmlCollection<IHtmlElement>>("HTMLCollection")
                .Property("length", t => t.Length)
                .Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32)))
                .Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String)))
                .Indexer((t, i) => t[i])
                .Collection(t => t.Length, (t, i) => t[i]).NamedIndexer<IHtmlElement>((t, n) => t[n])
                ;
        }

        /// <summary>
        /// Embed-element collection.
        /// </summary>
        private static void R198(DomRegistry registry)
        {
            // Only the generic arguments differ from the neighbouring registrations; each lambda
            // body is identical.
            registry.Type<IHtmlCollection<IHtmlEmbedElement>>("HTMLCollection")
                .Property("length", t => t.Length)
                .Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32)))
                .Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String)))
                .Indexer((t, i) => t[i])
                .Collection(t => t.Length, (t, i) => t[i]).NamedIndexer<IHtmlEmbedElement>((t, n) => t[n])
                ;
        }

        /// <summary>
        /// Form-element collection.
        /// </summary>
        private static void R199(DomRegistry registry)
        {
            // namedItem forwards its string argument straight to t[string].
            registry.Type<IHtmlCollection<IHtmlFormElement>>("HTMLCollection")
                .Property("length", t => t.Length)
                .Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32)))
                .Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String)))
                .Indexer((t, i) => t[i])
                .Collection(t => t.Length, (t, i) => t[i]).NamedIndexer<IHtmlFormElement>((t, n) => t[n])
                ;
        }

        /// <summary>
        /// Image-element collection.
        /// </summary>
        private static void R200(DomRegistry registry)
        {
            // item's signature declares one Int32, matching the a.Get<Int32>(0) its lambda reads.
            registry.Type<IHtmlCollection<IHtmlImageElement>>("HTMLCollection")
                .Property("length", t => t.Length)
                .Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32)))
                .Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String)))
                .Indexer((t, i) => t[i])
                .Collection(t => t.Length, (t, i) => t[i]).NamedIndexer<IHtmlImageElement>((t, n) => t[n])
                ;
        }

        /// <summary>
        /// Option-element collection.
        /// </summary>
        private static void R201(DomRegistry registry)
        {
            // Same binding shape as the other collection registrations.
            registry.Type<IHtmlCollection<IHtmlOptionElement>>("HTMLCollection")
                .Property("length", t => t.Length)
                .Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32)))
                .Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String)))
                .Indexer((t, i) => t[i])
                .Collection(t => t.Length, (t, i) => t[i]).NamedIndexer<IHtmlOptionElement>((t, n) => t[n])
                ;
        }

        /// <summary>
        /// Script-element collection, the last of the nine registrations that share one name.
        /// </summary>
        private static void R202(DomRegistry registry)
        {
            // NamedIndexer<IHtmlScriptElement> matches the Type<> argument, as in every explicitly
            // typed registration here.
            registry.Type<IHtmlCollection<IHtmlScriptElement>>("HTMLCollection")
                .Property("length", t => t.Length)
                .Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32)))
                .Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String)))
                .Indexer((t, i) => t[i])
                .Collection(t => t.Length, (t, i) => t[i]).NamedIndexer<IHtmlScriptElement>((t, n) => t[n])
                ;
        }
    }
}
