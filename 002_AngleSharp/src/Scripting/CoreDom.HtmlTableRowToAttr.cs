/*
 * Registers script-facing descriptions of several DOM interfaces with a DomRegistry: table rows
 * and sections, template, text area, time, title, track, unknown and unordered-list elements,
 * video, validity state, media list, message port and attribute nodes. Each private method takes
 * the registry and names a script type with Type<T>. Where the type has a base interface, the
 * method links it with Inherits. It then chains Property, Method, EventHandler, Indexer and
 * Collection entries, each mapping a script-visible name onto a lambda over the .NET interface. A
 * property registered with a null setter can only be read from script, and the methods share no
 * state besides the registry they are given.
 */
using AngleSharp.Css.Dom;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html;
using AngleSharp.Html.Dom;
using AngleSharp.Media.Dom;
using AngleSharp.Text;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using NCollections = System.Collections.Specialized;

namespace AngleSharp.Scripting
{
    public static partial class CoreDom
    {
        #region Element - HTMLTableRowElement

        /// <summary>
        /// Describes HTMLTableRowElement: two read-only indices, the cells collection, and cell
        /// insertion and removal. Script names map onto differently named members, such as rowIndex
        /// onto Index, sectionRowIndex onto IndexInSection and deleteCell onto RemoveCellAt. When
        /// either side is renamed, the other has to be kept in step.
        /// </summary>
        private static void R84(DomRegistry registry)
        {// Element - HTMLTableRowElement
            // cells is the only property in this registration flagged SameObject; the two index
            // properties use None and all three pass null as the setter.
            registry.Type<IHtmlTableRowElement>("HTMLTableRowElement")
            .Inherits<IHtmlElement>()
            .Property<Int32>("rowIndex",
                t => t.Index,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("sectionRowIndex",
                t => t.IndexInSection,
                null,
                DomPropertyFlags.None)
            .Property<IHtmlCollection<IHtmlTableCellElement>>("cells",
                t => t.Cells,
                null,
                DomPropertyFlags.SameObject)
            .Method("insertCell", (t, a) =>
                {
                    // Both arguments have fallbacks, which matches the signature's leading 0: no
                    // argument is read without a default. A bare insertCell() calls
                    // InsertCellAt(-1, TableCellKind.Td), and insertCell(2) calls InsertCellAt(2,
                    // Td). deleteCell below reads its index with no fallback and declares 1 in its
                    // signature.
                    return t.InsertCellAt(a.Get<Int32>(0, -1), a.Get<TableCellKind>(1, TableCellKind.Td));
                },
                new DomSignature(0, false, new Type[] { typeof(Int32), typeof(TableCellKind) }))
            .Method("deleteCell", (t, a) => t.RemoveCellAt(a.Get<Int32>(0)),
                new DomSignature(1, false, new Type[] { typeof(Int32) }));
        }

        #endregion

        #region Element - HTMLTableSectionElement

        /// <summary>
        /// Describes HTMLTableSectionElement with the same pattern as the row registration one
        /// level up: a rows collection flagged SameObject, and insertRow and deleteRow mapped onto
        /// InsertRowAt and RemoveRowAt.
        /// </summary>
        private static void R85(DomRegistry registry)
        {// Element - HTMLTableSectionElement
            registry.Type<IHtmlTableSectionElement>("HTMLTableSectionElement")
            .Inherits<IHtmlElement>()
            .Property<IHtmlCollection<IHtmlTableRowElement>>("rows",
                t => t.Rows,
                null,
                DomPropertyFlags.SameObject)
            .Method("insertRow", (t, a) =>
                {
                    // insertRow() with no argument passes -1 to InsertRowAt, matching the 0 in its
                    // signature; deleteRow has no fallback for its index and declares 1.
                    return t.InsertRowAt(a.Get<Int32>(0, -1));
                },
                new DomSignature(0, false, new Type[] { typeof(Int32) }))
            .Method("deleteRow", (t, a) => t.RemoveRowAt(a.Get<Int32>(0)),
                new DomSignature(1, false, new Type[] { typeof(Int32) }));
        }

        #endregion

        #region Element - HTMLTemplateElement

        /// <summary>
        /// Exposes only the template's content fragment, read-only since no setter is given.
        /// </summary>
        private static void R86(DomRegistry registry)
        {// Element - HTMLTemplateElement
            registry.Type<IHtmlTemplateElement>("HTMLTemplateElement")
            .Inherits<IHtmlElement>()
            .Property<IDocumentFragment>("content",
                t => t.Content,
                null,
                DomPropertyFlags.None);
        }

        #endregion

        #region Element - HTMLTextAreaElement

        /// <summary>
        /// Describes HTMLTextAreaElement, the largest registration here, covering constraint
        /// validation, form-related state, text metrics, sizing and selection.
        /// </summary>
        private static void R87(DomRegistry registry)
        {// Element - HTMLTextAreaElement
            // Eight entries are read-only because they pass null as the setter: willValidate,
            // validity, validationMessage, form, labels, type, textLength and selectionDirection.
            // Several script names differ from the .NET names, for example disabled onto
            // IsDisabled, cols onto Columns, dirName onto DirectionName, select onto SelectAll and
            // setSelectionRange onto Select. setSelectionRange declares 2 required arguments out
            // of three. The direction string falls back to null when omitted, so
            // setSelectionRange(0, 5) calls Select(0, 5, null).
            registry.Type<IHtmlTextAreaElement>("HTMLTextAreaElement")
            .Inherits<IHtmlElement>()
            .Property<Boolean>("willValidate",
                t => t.WillValidate,
                null,
                DomPropertyFlags.None)
            .Property<IValidityState>("validity",
                t => t.Validity,
                null,
                DomPropertyFlags.None)
            .Property<String>("validationMessage",
                t => t.ValidationMessage,
                null,
                DomPropertyFlags.None)
            .Method("checkValidity", (t, a) => t.CheckValidity(),
                new DomSignature(Array.Empty<Type>()))
            .Method("setCustomValidity", (t, a) => t.SetCustomValidity(a.Get<String>(0)),
                new DomSignature(1, false, new Type[] { typeof(String) }))
            .Property<Boolean>("autofocus",
                t => t.Autofocus,
                (t, v) => t.Autofocus = v,
                DomPropertyFlags.None)
            .Property<Boolean>("disabled",
                t => t.IsDisabled,
                (t, v) => t.IsDisabled = v,
                DomPropertyFlags.None)
            .Property<IHtmlFormElement>("form",
                t => t.Form,
                null,
                DomPropertyFlags.None)
            .Property<INodeList>("labels",
                t => t.Labels,
                null,
                DomPropertyFlags.None)
            .Property<String>("name",
                t => t.Name,
                (t, v) => t.Name = v,
                DomPropertyFlags.None)
            .Property<String>("type",
                t => t.Type,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("required",
                t => t.IsRequired,
                (t, v) => t.IsRequired = v,
                DomPropertyFlags.None)
            .Property<Boolean>("readOnly",
                t => t.IsReadOnly,
                (t, v) => t.IsReadOnly = v,
                DomPropertyFlags.None)
            .Property<String>("defaultValue",
                t => t.DefaultValue,
                (t, v) => t.DefaultValue = v,
                DomPropertyFlags.None)
            .Property<String>("value",
                t => t.Value,
                (t, v) => t.Value = v,
                DomPropertyFlags.None)
            .Property<String>("wrap",
                t => t.Wrap,
                (t, v) => t.Wrap = v,
                DomPropertyFlags.None)
            .Property<Int32>("textLength",
                t => t.TextLength,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("rows",
                t => t.Rows,
                (t, v) => t.Rows = v,
                DomPropertyFlags.None)
            .Property<Int32>("cols",
                t => t.Columns,
                (t, v) => t.Columns = v,
                DomPropertyFlags.None)
            .Property<Int32>("maxLength",
                t => t.MaxLength,
                (t, v) => t.MaxLength = v,
                DomPropertyFlags.None)
            .Property<String>("placeholder",
                t => t.Placeholder,
                (t, v) => t.Placeholder = v,
                DomPropertyFlags.None)
            .Property<String>("selectionDirection",
                t => t.SelectionDirection,
                null,
                DomPropertyFlags.None)
            .Property<String>("dirName",
                t => t.DirectionName,
                (t, v) => t.DirectionName = v,
                DomPropertyFlags.None)
            .Property<Int32>("selectionStart",
                t => t.SelectionStart,
                (t, v) => t.SelectionStart = v,
                DomPropertyFlags.None)
            .Property<Int32>("selectionEnd",
                t => t.SelectionEnd,
                (t, v) => t.SelectionEnd = v,
                DomPropertyFlags.None)
            .Method("select", (t, a) => t.SelectAll(),
                new DomSignature(Array.Empty<Type>()))
            .Method("setSelectionRange", (t, a) => t.Select(a.Get<Int32>(0), a.Get<Int32>(1), a.Get<String>(2, null)),
                new DomSignature(2, false, new Type[] { typeof(Int32), typeof(Int32), typeof(String) }));
        }

        #endregion

        #region Element - HTMLTimeElement

        /// <summary>
        /// Maps dateTime onto DateTime as a read-write string; the lambdas pass the string through
        /// without parsing it into a date.
        /// </summary>
        private static void R88(DomRegistry registry)
        {// Element - HTMLTimeElement
            registry.Type<IHtmlTimeElement>("HTMLTimeElement")
            .Inherits<IHtmlElement>()
            .Property<String>("dateTime",
                t => t.DateTime,
                (t, v) => t.DateTime = v,
                DomPropertyFlags.None);
        }

        #endregion

        #region Element - HTMLTitleElement

        /// <summary>
        /// Exposes the title's text as a read-write string.
        /// </summary>
        private static void R89(DomRegistry registry)
        {// Element - HTMLTitleElement
            registry.Type<IHtmlTitleElement>("HTMLTitleElement")
            .Inherits<IHtmlElement>()
            .Property<String>("text",
                t => t.Text,
                (t, v) => t.Text = v,
                DomPropertyFlags.None);
        }

        #endregion

        #region Element - HTMLTrackElement

        /// <summary>
        /// Describes HTMLTrackElement: five read-write attributes plus the read-only readyState and
        /// track.
        /// </summary>
        private static void R90(DomRegistry registry)
        {// Element - HTMLTrackElement
            // srclang maps onto SourceLanguage and default onto IsDefault; readyState is
            // registered with the TrackReadyState enum type rather than Int32.
            registry.Type<IHtmlTrackElement>("HTMLTrackElement")
            .Inherits<IHtmlElement>()
            .Property<String>("kind",
                t => t.Kind,
                (t, v) => t.Kind = v,
                DomPropertyFlags.None)
            .Property<String>("src",
                t => t.Source,
                (t, v) => t.Source = v,
                DomPropertyFlags.None)
            .Property<String>("srclang",
                t => t.SourceLanguage,
                (t, v) => t.SourceLanguage = v,
                DomPropertyFlags.None)
            .Property<String>("label",
                t => t.Label,
                (t, v) => t.Label = v,
                DomPropertyFlags.None)
            .Property<Boolean>("default",
                t => t.IsDefault,
                (t, v) => t.IsDefault = v,
                DomPropertyFlags.None)
            .Property<TrackReadyState>("readyState",
                t => t.ReadyState,
                null,
                DomPropertyFlags.None)
            .Property<ITextTrack>("track",
                t => t.Track,
                null,
                DomPropertyFlags.None);
        }

        #endregion

        #region Element - HTMLUnknownElement

        /// <summary>
        /// Adds no members of its own, so script sees a named HTMLUnknownElement type that carries
        /// only what the IHtmlElement registration provides.
        /// </summary>
        private static void R91(DomRegistry registry)
        {// Element - HTMLUnknownElement
            registry.Type<IHtmlUnknownElement>("HTMLUnknownElement")
            .Inherits<IHtmlElement>();
        }

        #endregion

        #region Element - HTMLUListElement

        /// <summary>
        /// Like the unknown-element registration, this names the type for script and links it to
        /// IHtmlElement without adding members.
        /// </summary>
        private static void R92(DomRegistry registry)
        {// Element - HTMLUListElement
            registry.Type<IHtmlUnorderedListElement>("HTMLUListElement")
            .Inherits<IHtmlElement>();
        }

        #endregion

        #region Element - HTMLVideoElement

        /// <summary>
        /// Describes HTMLVideoElement, which inherits from IHtmlMediaElement instead of
        /// IHtmlElement, so its shared media members come through that base registration.
        /// </summary>
        private static void R93(DomRegistry registry)
        {// Element - HTMLVideoElement
            // width and height map onto the writable DisplayWidth and DisplayHeight, while
            // videoWidth and videoHeight map onto the read-only OriginalWidth and OriginalHeight;
            // the two pairs differ only in name and setter, so edits should keep them apart.
            registry.Type<IHtmlVideoElement>("HTMLVideoElement")
            .Inherits<IHtmlMediaElement>()
            .Property<Int32>("width",
                t => t.DisplayWidth,
                (t, v) => t.DisplayWidth = v,
                DomPropertyFlags.None)
            .Property<Int32>("height",
                t => t.DisplayHeight,
                (t, v) => t.DisplayHeight = v,
                DomPropertyFlags.None)
            .Property<Int32>("videoWidth",
                t => t.OriginalWidth,
                null,
                DomPropertyFlags.None)
            .Property<Int32>("videoHeight",
                t => t.OriginalHeight,
                null,
                DomPropertyFlags.None)
            .Property<String>("poster",
                t => t.Poster,
                (t, v) => t.Poster = v,
                DomPropertyFlags.None);
        }

        #endregion

        #region Element - ValidityState

        /// <summary>
        /// Describes ValidityState, the type returned by the text area's validity property; it
        /// names no base type.
        /// </summary>
        private static void R94(DomRegistry registry)
        {// Element - ValidityState
            // All eleven flags are read-only Boolean properties, each mapped onto the matching
            // Is-prefixed member, with valid mapped onto IsValid.
            registry.Type<IValidityState>("ValidityState")
            .Property<Boolean>("valueMissing",
                t => t.IsValueMissing,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("typeMismatch",
                t => t.IsTypeMismatch,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("patternMismatch",
                t => t.IsPatternMismatch,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("tooLong",
                t => t.IsTooLong,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("tooShort",
                t => t.IsTooShort,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("badInput",
                t => t.IsBadInput,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("rangeUnderflow",
                t => t.IsRangeUnderflow,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("rangeOverflow",
                t => t.IsRangeOverflow,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("stepMismatch",
                t => t.IsStepMismatch,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("customError",
                t => t.IsCustomError,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("valid",
                t => t.IsValid,
                null,
                DomPropertyFlags.None);
        }

        #endregion

        #region CSS - MediaList

        /// <summary>
        /// Describes MediaList, with no base type, as both a named object and an indexable
        /// collection.
        /// </summary>
        private static void R95(DomRegistry registry)
        {// CSS - MediaList
            // Item access is wired three ways, all through the same integer indexer t[i]: the item
            // method, the Indexer entry, and Collection, which pairs Length with that indexer.
            // item reads its index with no fallback. appendMedium and deleteMedium map onto Add
            // and Remove with one required string each, and mediaText is the only writable
            // property.
            registry.Type<IMediaList>("MediaList")
            .Property<String>("mediaText",
                t => t.MediaText,
                (t, v) => t.MediaText = v,
                DomPropertyFlags.None)
            .Property<Int32>("length",
                t => t.Length,
                null,
                DomPropertyFlags.None)
            .Method("item", (t, a) => t[a.Get<Int32>(0)],
                new DomSignature(1, false, new Type[] { typeof(Int32) }))
            .Method("appendMedium", (t, a) => t.Add(a.Get<String>(0)),
                new DomSignature(1, false, new Type[] { typeof(String) }))
            .Method("deleteMedium", (t, a) => t.Remove(a.Get<String>(0)),
                new DomSignature(1, false, new Type[] { typeof(String) }))
            .Indexer(
                (t, i) => t[i])
            .Collection(
                t => t.Length,
                (t, i) => t[i]);
        }

        #endregion

        #region DOM - MessagePort

        /// <summary>
        /// Describes MessagePort on top of IEventTarget, exposing three methods and one event
        /// handler.
        /// </summary>
        private static void R96(DomRegistry registry)
        {// DOM - MessagePort
            // postMessage forwards its one Object argument to Send, and start and close map onto
            // Open and Close. The onmessage entry takes two lambdas: one subscribes the handler to
            // MessageReceived and the other unsubscribes it. Removal only takes effect when the
            // same delegate instance is passed back.
            registry.Type<IMessagePort>("MessagePort")
            .Inherits<IEventTarget>()
            .Method("postMessage", (t, a) => t.Send(a.Get<Object>(0)),
                new DomSignature(1, false, new Type[] { typeof(Object) }))
            .Method("start", (t, a) => t.Open(),
                new DomSignature(Array.Empty<Type>()))
            .Method("close", (t, a) => t.Close(),
                new DomSignature(Array.Empty<Type>()))
            .EventHandler("onmessage",
                (t, h) => t.MessageReceived += h,
                (t, h) => t.MessageReceived -= h);
        }

        #endregion

        #region Node - Attr

        /// <summary>
        /// Describes Attr nodes on top of INode.
        /// </summary>
        private static void R97(DomRegistry registry)
        {// Node - Attr
            // value is the only writable property. localName, name, namespaceURI, prefix,
            // ownerElement and specified have null setters, and specified maps onto IsSpecified.
            registry.Type<IAttr>("Attr")
            .Inherits<INode>()
            .Property<String>("localName",
                t => t.LocalName,
                null,
                DomPropertyFlags.None)
            .Property<String>("name",
                t => t.Name,
                null,
                DomPropertyFlags.None)
            .Property<String>("value",
                t => t.Value,
                (t, v) => t.Value = v,
                DomPropertyFlags.None)
            .Property<String>("namespaceURI",
                t => t.NamespaceUri,
                null,
                DomPropertyFlags.None)
            .Property<String>("prefix",
                t => t.Prefix,
                null,
                DomPropertyFlags.None)
            .Property<IElement>("ownerElement",
                t => t.OwnerElement,
                null,
                DomPropertyFlags.None)
            .Property<Boolean>("specified",
                t => t.IsSpecified,
                null,
                DomPropertyFlags.None);
        }

        #endregion

    }
}
