/*
 * Registers the script-facing shapes of the HTML image and inline frame elements with a
 * DomRegistry. Each registration names the script interface, declares that it inherits from
 * IHtmlElement, and maps each script property name to getter and optional setter lambdas on the
 * matching AngleSharp interface. The two methods do not depend on each other, and each only adds
 * entries to the registry it is given.
 */
namespace AngleSharp.Scripting
{
    using AngleSharp.Dom;
    using AngleSharp.Html.Dom;
    using AngleSharp.Text;
    using global::System;

    public static partial class CoreDom
    {
        /// <summary>
        /// Maps HTMLImageElement. The script names width and height are bound to DisplayWidth and
        /// DisplayHeight, while naturalWidth and naturalHeight are bound to OriginalWidth and
        /// OriginalHeight and have no setter. decoding, loading and referrerPolicy use Get and Set
        /// method pairs rather than properties. decode is registered with an empty DomSignature, so
        /// the lambda ignores its argument array a.
        /// </summary>
        private static void R44(DomRegistry registry)
        {
            registry.Type<IHtmlImageElement>("HTMLImageElement")
                .Inherits<IHtmlElement>()
                .Property<String>("alt", t => t.AlternativeText,(t, v) => t.AlternativeText = v)
                .Property<String>("currentSrc", t => t.ActualSource)
                .Property<String>("src", t => t.Source,(t, v) => t.Source = v)
                .Property<String>("srcset", t => t.SourceSet,(t, v) => t.SourceSet = v)
                .Property<String>("sizes", t => t.Sizes,(t, v) => t.Sizes = v)
                .Property<String>("crossOrigin", t => t.CrossOrigin,(t, v) => t.CrossOrigin = v)
                .Property<String>("useMap", t => t.UseMap,(t, v) => t.UseMap = v)
                .Property<Boolean>("isMap", t => t.IsMap,(t, v) => t.IsMap = v)
                .Property<Int32>("width", t => t.DisplayWidth,(t, v) => t.DisplayWidth = v)
                .Property<Int32>("height", t => t.DisplayHeight,(t, v) => t.DisplayHeight = v)
                .Property<Int32>("naturalWidth", t => t.OriginalWidth)
                .Property<Int32>("naturalHeight", t => t.OriginalHeight)
                .Property<Boolean>("complete", t => t.IsCompleted)
                .Method("decode", (t, a) => t.Decode(), new DomSignature())
                .Property<String>("decoding", t => t.GetDecoding(),(t, v) => t.SetDecoding(v))
                .Property<String>("loading", t => t.GetLoading(),(t, v) => t.SetLoading(v))
                .Property<String>("referrerPolicy", t => t.GetReferrerPolicy(),(t, v) => t.SetReferrerPolicy(v))
                ;
        }

        /// <summary>
        /// Maps HTMLIFrameElement. The script name srcdoc is bound to ContentHtml. contentDocument
        /// and contentWindow are registered with getters only.
        /// </summary>
        private static void R45(DomRegistry registry)
        {
            // sandbox passes null as its setter. It is the only property here that carries
            // DomPropertyFlags.SameObject, and its getter returns the element's
            // ISettableTokenList.
            registry.Type<IHtmlInlineFrameElement>("HTMLIFrameElement")
                .Inherits<IHtmlElement>()
                .Property<String>("src", t => t.Source,(t, v) => t.Source = v)
                .Property<String>("srcdoc", t => t.ContentHtml,(t, v) => t.ContentHtml = v)
                .Property<String>("name", t => t.Name,(t, v) => t.Name = v)
                .Property<ISettableTokenList>("sandbox", t => t.Sandbox, null, DomPropertyFlags.SameObject)
                .Property<Boolean>("seamless", t => t.IsSeamless,(t, v) => t.IsSeamless = v)
                .Property<Boolean>("allowFullscreen", t => t.IsFullscreenAllowed,(t, v) => t.IsFullscreenAllowed = v)
                .Property<Boolean>("allowPaymentRequest", t => t.IsPaymentRequestAllowed,(t, v) => t.IsPaymentRequestAllowed = v)
                .Property<String>("referrerPolicy", t => t.ReferrerPolicy,(t, v) => t.ReferrerPolicy = v)
                .Property<Int32>("width", t => t.DisplayWidth,(t, v) => t.DisplayWidth = v)
                .Property<Int32>("height", t => t.DisplayHeight,(t, v) => t.DisplayHeight = v)
                .Property<IDocument>("contentDocument", t => t.ContentDocument)
                .Property<IWindow>("contentWindow", t => t.ContentWindow)
                ;
        }

    }
}
