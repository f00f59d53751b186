using AngleSharp.Browser.Dom;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Dom.Events;
using AngleSharp.Media.Dom;
using System;

namespace AngleSharp.Scripting
{
    /// <summary>
    /// Core DOM mapping for Scripting.
    /// </summary>
    public static partial class CoreDom
    {
        #region Helpers
        private static void R203(DomRegistry registry)
        {
            // The same script name "HTMLCollection" is registered once for each closed generic
            // element type, because each instantiation is a distinct .NET type. This one covers
            // table cells. The integer and string indexers back item/namedItem and the index/name
            // lookups.
            registry.Type<IHtmlCollection<IHtmlTableCellElement>>("HTMLCollection").Property<Int32>("length", t => t.Length, null, DomPropertyFlags.None).Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32))).Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String))).Indexer((t, i) => t[i]).Collection(t => t.Length, (t, i) => t[i]).NamedIndexer<IHtmlTableCellElement>((t, n) => t[n], null);
        }
        private static void R204(DomRegistry registry)
        {
            // The same shape as the cell collection, for table rows.
            registry.Type<IHtmlCollection<IHtmlTableRowElement>>("HTMLCollection").Property<Int32>("length", t => t.Length, null, DomPropertyFlags.None).Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32))).Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String))).Indexer((t, i) => t[i]).Collection(t => t.Length, (t, i) => t[i]).NamedIndexer<IHtmlTableRowElement>((t, n) => t[n], null);
        }
        private static void R205(DomRegistry registry)
        {
            // The same shape as the cell collection, for table sections.
            registry.Type<IHtmlCollection<IHtmlTableSectionElement>>("HTMLCollection").Property<Int32>("length", t => t.Length, null, DomPropertyFlags.None).Method("item", (t, a) => t[a.Get<Int32>(0)], new DomSignature(1, false, typeof(Int32))).Method("namedItem", (t, a) => t[a.Get<String>(0)], new DomSignature(1, false, typeof(String))).Indexer((t, i) => t[i]).Collection(t => t.Length, (t, i) => t[i]).NamedIndexer<IHtmlTableSectionElement>((t, n) => t[n], null);
        }
        private static void R206(DomRegistry registry)
        {
            // Scripts can construct a bare EventTarget with no arguments.
            registry.Type<EventTarget>("EventTarget").Inherits<IEventTarget>().Constructor(a => new EventTarget(), new DomSignature(Array.Empty<Type>()));
        }
        private static void R207(DomRegistry registry)
        {
            // Every constant is registered as a double to match the script number type. This
            // DOMError list repeats the DOMException values registered further down, so the two
            // lists must be kept identical.
            registry.Constants("DOMError").Constant("INDEX_SIZE_ERR", 1d).Constant("DOMSTRING_SIZE_ERR", 2d).Constant("HIERARCHY_REQUEST_ERR", 3d).Constant("WRONG_DOCUMENT_ERR", 4d).Constant("INVALID_CHARACTER_ERR", 5d).Constant("NO_DATA_ALLOWED_ERR", 6d).Constant("NO_MODIFICATION_ALLOWED_ERR", 7d).Constant("NOT_FOUND_ERR", 8d).Constant("NOT_SUPPORTED_ERR", 9d).Constant("INUSE_ATTRIBUTE_ERR", 10d).Constant("INVALID_STATE_ERR", 11d).Constant("SYNTAX_ERR", 12d).Constant("INVALID_MODIFICATION_ERR", 13d).Constant("NAMESPACE_ERR", 14d).Constant("INVALID_ACCESS_ERR", 15d).Constant("VALIDATION_ERR", 16d).Constant("TYPE_MISMATCH_ERR", 17d).Constant("SECURITY_ERR", 18d).Constant("NETWORK_ERR", 19d).Constant("ABORT_ERR", 20d).Constant("URL_MISMATCH_ERR", 21d).Constant("QUOTA_EXCEEDED_ERR", 22d).Constant("TIMEOUT_ERR", 23d).Constant("INVALID_NODE_TYPE_ERR", 24d).Constant("DATA_CLONE_ERR", 25d);
            // NodeFilter is registered in two calls, one for filter results and one for the
            // whatToShow masks.
            registry.Constants("NodeFilter").Constant("FILTER_ACCEPT", 1d).Constant("FILTER_REJECT", 2d).Constant("FILTER_SKIP", 3d);
            // SHOW_ALL is 2^32 − 1, all 32 bits set, and the other SHOW_ values are single bits.
            // As a double it holds 4294967295 exactly, with no sign or overflow issue.
            registry.Constants("NodeFilter").Constant("SHOW_ALL", 4294967295d).Constant("SHOW_ELEMENT", 1d).Constant("SHOW_ATTRIBUTE", 2d).Constant("SHOW_TEXT", 4d).Constant("SHOW_CDATA_SECTION", 8d).Constant("SHOW_ENTITY_REFERENCE", 16d).Constant("SHOW_ENTITY", 32d).Constant("SHOW_PROCESSING_INSTRUCTION", 64d).Constant("SHOW_COMMENT", 128d).Constant("SHOW_DOCUMENT", 256d).Constant("SHOW_DOCUMENT_TYPE", 512d).Constant("SHOW_DOCUMENT_FRAGMENT", 1024d).Constant("SHOW_NOTATION", 2048d);
            registry.Constants("MediaControllerPlaybackState").Constant("waiting", 0d).Constant("playing", 1d).Constant("ended", 2d);
            registry.Constants("TextTrackMode").Constant("disabled", 0d).Constant("hidden", 1d).Constant("showing", 2d);
            registry.Type<IApplicationCache>("ApplicationCache").Constant("UNCACHED", 0d).Constant("IDLE", 1d).Constant("CHECKING", 2d).Constant("DOWNLOADING", 3d).Constant("UPDATEREADY", 4d).Constant("OBSOLETE", 5d);
            registry.Type<KeyboardEvent>("KeyboardEvent").Constant("DOM_KEY_LOCATION_STANDARD", 0d).Constant("DOM_KEY_LOCATION_LEFT", 1d).Constant("DOM_KEY_LOCATION_RIGHT", 2d).Constant("DOM_KEY_LOCATION_NUMPAD", 3d);
            registry.Type<WheelEvent>("WheelEvent").Constant("DOM_DELTA_PIXEL", 0d).Constant("DOM_DELTA_LINE", 1d).Constant("DOM_DELTA_PAGE", 2d);
            registry.Type<IHtmlTrackElement>("HTMLTrackElement").Constant("NONE", 0d).Constant("LOADING", 1d).Constant("LOADED", 2d).Constant("ERROR", 3d);
            registry.Type<INode>("Node").Constant("DOCUMENT_POSITION_DISCONNECTED", 1d).Constant("DOCUMENT_POSITION_PRECEDING", 2d).Constant("DOCUMENT_POSITION_FOLLOWING", 4d).Constant("DOCUMENT_POSITION_CONTAINS", 8d).Constant("DOCUMENT_POSITION_CONTAINED_BY", 16d).Constant("DOCUMENT_POSITION_IMPLEMENTATION_SPECIFIC", 32d).Constant("ELEMENT_NODE", 1d).Constant("ATTRIBUTE_NODE", 2d).Constant("TEXT_NODE", 3d).Constant("CDATA_SECTION_NODE", 4d).Constant("ENTITY_REFERENCE_NODE", 5d).Constant("ENTITY_NODE", 6d).Constant("PROCESSING_INSTRUCTION_NODE", 7d).Constant("COMMENT_NODE", 8d).Constant("DOCUMENT_NODE", 9d).Constant("DOCUMENT_TYPE_NODE", 10d).Constant("DOCUMENT_FRAGMENT_NODE", 11d).Constant("NOTATION_NODE", 12d);
            registry.Type<IDomException>("DOMException").Constant("INDEX_SIZE_ERR", 1d).Constant("DOMSTRING_SIZE_ERR", 2d).Constant("HIERARCHY_REQUEST_ERR", 3d).Constant("WRONG_DOCUMENT_ERR", 4d).Constant("INVALID_CHARACTER_ERR", 5d).Constant("NO_DATA_ALLOWED_ERR", 6d).Constant("NO_MODIFICATION_ALLOWED_ERR", 7d).Constant("NOT_FOUND_ERR", 8d).Constant("NOT_SUPPORTED_ERR", 9d).Constant("INUSE_ATTRIBUTE_ERR", 10d).Constant("INVALID_STATE_ERR", 11d).Constant("SYNTAX_ERR", 12d).Constant("INVALID_MODIFICATION_ERR", 13d).Constant("NAMESPACE_ERR", 14d).Constant("INVALID_ACCESS_ERR", 15d).Constant("VALIDATION_ERR", 16d).Constant("TYPE_MISMATCH_ERR", 17d).Constant("SECURITY_ERR", 18d).Constant("NETWORK_ERR", 19d).Constant("ABORT_ERR", 20d).Constant("URL_MISMATCH_ERR", 21d).Constant("QUOTA_EXCEEDED_ERR", 22d).Constant("TIMEOUT_ERR", 23d).Constant("INVALID_NODE_TYPE_ERR", 24d).Constant("DATA_CLONE_ERR", 25d);
            registry.Type<Event>("Event").Constant("NONE", 0d).Constant("CAPTURING_PHASE", 1d).Constant("AT_TARGET", 2d).Constant("BUBBLING_PHASE", 3d);
            registry.Type<IRange>("Range").Constant("START_TO_START", 0d).Constant("START_TO_END", 1d).Constant("END_TO_END", 2d).Constant("END_TO_START", 3d);
            registry.Type<IMediaError>("MediaError").Constant("MEDIA_ERR_ABORTED", 1d).Constant("MEDIA_ERR_NETWORK", 2d).Constant("MEDIA_ERR_DECODE", 3d).Constant("MEDIA_ERR_SRC_NOT_SUPPORTED", 4d);
            // The NETWORK_ and HAVE_ groups reuse the values 0 to 3, so a value is only meaningful
            // together with the attribute it came from.
            registry.Type<IHtmlMediaElement>("HTMLMediaElement").Constant("NETWORK_EMPTY", 0d).Constant("NETWORK_IDLE", 1d).Constant("NETWORK_LOADING", 2d).Constant("NETWORK_NO_SOURCE", 3d).Constant("HAVE_NOTHING", 0d).Constant("HAVE_METADATA", 1d).Constant("HAVE_CURRENT_DATA", 2d).Constant("HAVE_FUTURE_DATA", 3d).Constant("HAVE_ENOUGH_DATA", 4d);
        }
        private static void R208(DomRegistry registry)
        {
            // These entries map enum values to the lowercase strings that scripts pass and
            // receive.
            registry.Literals<AdjacentPosition>().Literal(AdjacentPosition.BeforeBegin, "beforebegin").Literal(AdjacentPosition.AfterBegin, "afterbegin").Literal(AdjacentPosition.BeforeEnd, "beforeend").Literal(AdjacentPosition.AfterEnd, "afterend");
            registry.Literals<DocumentReadyState>().Literal(DocumentReadyState.Loading, "loading").Literal(DocumentReadyState.Interactive, "interactive").Literal(DocumentReadyState.Complete, "complete");
            registry.Literals<ShadowRootMode>().Literal(ShadowRootMode.Open, "open").Literal(ShadowRootMode.Closed, "closed");
        }
        #endregion
        #region Static properties / methods
        /// <summary>
        /// Collects every argument from start onward as T. The count is clamped at 0, so a start
        /// past the end yields an empty array. For example, 5 arguments with start 2 give 3 items,
        /// taken from indexes 2 to 4.
        /// </summary>
        private static T[] Rest<T>(DomArguments a, Int32 start)
        {
            var rest = new T[Math.Max(0, a.Length - start)];
            for (var i = 0; i < rest.Length; i++) rest[i] = a.Get<T>(start + i);
            return rest;
        }
        private static INode[] RestNodes(DomArguments a, Int32 start)
        {
            // One slot for each argument from start onward, and none when start is past the end.
            var rest = new INode[Math.Max(0, a.Length - start)];
            for (var i = 0; i < rest.Length; i++)
            {
                var v = a.Get<Object>(start + i);
                // Strings, numbers and booleans become text nodes in the window's document, using
                // their string form. Anything else is taken as a node.
                rest[i] = v is string || v is double || v is bool || v is Int32
                    ? a.Window.Document.CreateTextNode(a.Get<String>(start + i))
                    : a.Get<INode>(start + i);
            }
            return rest;
        }
        #endregion
    }
}
