/*
 * Registers script-facing wrappers for the HTML element interfaces from script through table
 * header cell with a DomRegistry, one private method per element type. Each method names the type
 * as scripts see it and chains Inherits, Includes, Property, Method, Indexer and Collection calls
 * onto it. A Property given a getter and a setter can be read and written from scripts, while one
 * given only a getter is read-only. Each Method pairs a lambda that reads arguments through a.Get
 * with a DomSignature listing the parameter types, and a.Get takes a fallback value for arguments
 * that may be omitted.
 */
using AngleSharp.Dom;
using AngleSharp.Html;
using AngleSharp.Html.Dom;
using AngleSharp.Scripting;
using System;

namespace AngleSharp.Scripting
{
    public static partial class CoreDom
    {
        // Wrappers for HTMLScriptElement
        private static void R72(DomRegistry registry)
        {
            // Every property here has both a getter and a setter, so scripts can read and write
            // all eight. Script names map onto differently named members, for example "src" to
            // Source, "async" to IsAsync, "defer" to IsDeferred and "charset" to CharacterSet.
            registry.Type<IHtmlScriptElement>("HTMLScriptElement").Inherits<IHtmlElement>().Property<String>("src", t => t.Source, (t, v) => t.Source = v).Property<Boolean>("async", t => t.IsAsync, (t, v) => t.IsAsync = v).Property<Boolean>("defer", t => t.IsDeferred, (t, v) => t.IsDeferred = v).Property<String>("type", t => t.Type, (t, v) => t.Type = v).Property<String>("charset", t => t.CharacterSet, (t, v) => t.CharacterSet = v).Property<String>("crossOrigin", t => t.CrossOrigin, (t, v) => t.CrossOrigin = v).Property<String>("text", t => t.Text, (t, v) => t.Text = v).Property<String>("integrity", t => t.Integrity, (t, v) => t.Integrity = v);
        }

        // Wrappers for HTMLSelectElement
        private static void R73(DomRegistry registry)
        {
            // "add" is registered twice under one name. The two entries differ only in the first
            // parameter type: option versus option group. The second argument is optional and
            // arrives as null when omitted. Indexer and Collection both read t[i], with Length as
            // the item count, so the two must stay in step. Entries given only a getter, such as
            // length and type, have no setter for scripts. selectedIndex is set through the options.
            registry.Type<IHtmlSelectElement>("HTMLSelectElement").Inherits<IHtmlElement>().Property<Boolean>("willValidate", t => t.WillValidate).Property<IValidityState>("validity", t => t.Validity).Property<String>("validationMessage", t => t.ValidationMessage).Method("checkValidity", (t, a) => t.CheckValidity(), new DomSignature()).Method("setCustomValidity", (t, a) => t.SetCustomValidity(a.Get<String>(0)), new DomSignature(1, false, typeof(String))).Property<Boolean>("autofocus", t => t.Autofocus, (t, v) => t.Autofocus = v).Property<Boolean>("disabled", t => t.IsDisabled, (t, v) => t.IsDisabled = v).Property<IHtmlFormElement>("form", t => t.Form).Property<INodeList>("labels", t => t.Labels).Property<String>("name", t => t.Name, (t, v) => t.Name = v).Property<String>("value", t => t.Value, (t, v) => t.Value = v).Property<String>("type", t => t.Type).Property<Boolean>("required", t => t.IsRequired, (t, v) => t.IsRequired = v).Property<IHtmlCollection<IHtmlOptionElement>>("selectedOptions", t => t.SelectedOptions, flags: DomPropertyFlags.SameObject).Property<Int32>("size", t => t.Size, (t, v) => t.Size = v).Property<IHtmlOptionsCollection>("options", t => t.Options, flags: DomPropertyFlags.SameObject).Property<Int32>("length", t => t.Length).Property<Boolean>("multiple", t => t.IsMultiple, (t, v) => t.IsMultiple = v).Property<Int32>("selectedIndex", t => t.SelectedIndex, (t, v) => t.Options.SelectedIndex = v).Method("add", (t, a) => t.AddOption(a.Get<IHtmlOptionElement>(0), a.Get<IHtmlElement>(1, null)), new DomSignature(1, false, typeof(IHtmlOptionElement), typeof(IHtmlElement))).Method("add", (t, a) => t.AddOption(a.Get<IHtmlOptionsGroupElement>(0), a.Get<IHtmlElement>(1, null)), new DomSignature(1, false, typeof(IHtmlOptionsGroupElement), typeof(IHtmlElement))).Method("item", (t, a) => t.Item(a.Get<Int32>(0)), new DomSignature(1, false, typeof(Int32))).Indexer((t, i) => t[i]).Collection(t => t.Length, (t, i) => t[i]);
        }

        // Wrappers for HTMLSlotElement
        private static void R74(DomRegistry registry)
        {
            // name is the only property, and it is read-write. assignedNodes and assignedElements
            // are declared with zero leading count and one optional options parameter, which a.Get
            // returns as null when the script omits it. getDistributedNodes takes no arguments.
            registry.Type<IHtmlSlotElement>("HTMLSlotElement").Inherits<IHtmlElement>().Property<String>("name", t => t.Name, (t, v) => t.Name = v).Method("getDistributedNodes", (t, a) => t.GetDistributedNodes(), new DomSignature()).Method("assignedNodes", (t, a) => t.AssignedNodes(a.Get<AssignedNodesOptions>(0, null)), new DomSignature(0, false, typeof(AssignedNodesOptions))).Method("assignedElements", (t, a) => t.AssignedElements(a.Get<AssignedNodesOptions>(0, null)), new DomSignature(0, false, typeof(AssignedNodesOptions)));
        }

        // Wrappers for HTMLSourceElement
        private static void R75(DomRegistry registry)
        {
            // All five properties are read-write strings. Each script name maps to its own
            // interface member, for example "srcset" to SourceSet.
            registry.Type<IHtmlSourceElement>("HTMLSourceElement").Inherits<IHtmlElement>().Property<String>("src", t => t.Source, (t, v) => t.Source = v).Property<String>("srcset", t => t.SourceSet, (t, v) => t.SourceSet = v).Property<String>("sizes", t => t.Sizes, (t, v) => t.Sizes = v).Property<String>("type", t => t.Type, (t, v) => t.Type = v).Property<String>("media", t => t.Media, (t, v) => t.Media = v);
        }

        // Wrappers for HTMLSpanElement
        private static void R76(DomRegistry registry)
        {
            // Registers the type name and its parent only. Scripts see just the members registered
            // for IHtmlElement.
            registry.Type<IHtmlSpanElement>("HTMLSpanElement").Inherits<IHtmlElement>();
        }

        // Wrappers for HTMLStyleElement
        private static void R77(DomRegistry registry)
        {
            // Includes<ILinkStyle> adds the members registered for that interface on top of those
            // inherited from IHtmlElement. disabled and scoped are read-write Booleans, mapped to
            // IsDisabled and IsScoped.
            registry.Type<IHtmlStyleElement>("HTMLStyleElement").Inherits<IHtmlElement>().Includes<ILinkStyle>().Property<Boolean>("disabled", t => t.IsDisabled, (t, v) => t.IsDisabled = v).Property<String>("media", t => t.Media, (t, v) => t.Media = v).Property<String>("type", t => t.Type, (t, v) => t.Type = v).Property<Boolean>("scoped", t => t.IsScoped, (t, v) => t.IsScoped = v);
        }

        // Wrappers for HTMLTableCaptionElement
        private static void R78(DomRegistry registry)
        {
            // Like the span wrapper, this adds no members of its own beyond IHtmlElement.
            registry.Type<IHtmlTableCaptionElement>("HTMLTableCaptionElement").Inherits<IHtmlElement>();
        }

        // Wrappers for HTMLTableCellElement
        private static void R79(DomRegistry registry)
        {
            // colSpan and rowSpan are read-write integers backed by ColumnSpan and RowSpan.
            // headers and cellIndex have getters only, so scripts can read but not assign them,
            // and cellIndex reads the Index member.
            registry.Type<IHtmlTableCellElement>("HTMLTableCellElement").Inherits<IHtmlElement>().Property<Int32>("colSpan", t => t.ColumnSpan, (t, v) => t.ColumnSpan = v).Property<Int32>("rowSpan", t => t.RowSpan, (t, v) => t.RowSpan = v).Property<ISettableTokenList>("headers", t => t.Headers).Property<Int32>("cellIndex", t => t.Index);
        }

        // Wrappers for HTMLTableColElement
        private static void R80(DomRegistry registry)
        {
            // The script name is HTMLTableColElement, while the wrapped interface is
            // IHtmlTableColumnElement. Its only property, span, is a read-write integer.
            registry.Type<IHtmlTableColumnElement>("HTMLTableColElement").Inherits<IHtmlElement>().Property<Int32>("span", t => t.Span, (t, v) => t.Span = v);
        }

        // Wrappers for HTMLTableDataCellElement
        private static void R81(DomRegistry registry)
        {
            // Inherits from the table cell wrapper rather than IHtmlElement, so colSpan, rowSpan,
            // headers and cellIndex reach data cells without being registered again.
            registry.Type<IHtmlTableDataCellElement>("HTMLTableDataCellElement").Inherits<IHtmlTableCellElement>();
        }

        // Wrappers for HTMLTableElement
        private static void R82(DomRegistry registry)
        {
            // caption, tHead and tFoot can be assigned as well as read. tBodies and rows are
            // read-only and flagged SameObject, as options and selectedOptions are on the select
            // wrapper. border is unsigned. insertRow is declared with zero leading count, and
            // a.Get falls back to -1 when the index is omitted, so insertRow() with no argument
            // calls InsertRowAt(-1). deleteRow is declared with a leading count of 1 and no
            // fallback, so its index comes straight from the first argument.
            registry.Type<IHtmlTableElement>("HTMLTableElement").Inherits<IHtmlElement>().Property<IHtmlTableCaptionElement>("caption", t => t.Caption, (t, v) => t.Caption = v).Property<IHtmlTableSectionElement>("tHead", t => t.Head, (t, v) => t.Head = v).Property<IHtmlTableSectionElement>("tFoot", t => t.Foot, (t, v) => t.Foot = v).Property<IHtmlCollection<IHtmlTableSectionElement>>("tBodies", t => t.Bodies, flags: DomPropertyFlags.SameObject).Property<IHtmlCollection<IHtmlTableRowElement>>("rows", t => t.Rows, flags: DomPropertyFlags.SameObject).Property<UInt32>("border", t => t.Border, (t, v) => t.Border = v).Method("createCaption", (t, a) => t.CreateCaption(), new DomSignature()).Method("deleteCaption", (t, a) => t.DeleteCaption(), new DomSignature()).Method("createTHead", (t, a) => t.CreateHead(), new DomSignature()).Method("deleteTHead", (t, a) => t.DeleteHead(), new DomSignature()).Method("createTFoot", (t, a) => t.CreateFoot(), new DomSignature()).Method("deleteTFoot", (t, a) => t.DeleteFoot(), new DomSignature()).Method("createTBody", (t, a) => t.CreateBody(), new DomSignature()).Method("insertRow", (t, a) => t.InsertRowAt(a.Get<Int32>(0, -1)), new DomSignature(0, false, typeof(Int32))).Method("deleteRow", (t, a) => t.RemoveRowAt(a.Get<Int32>(0)), new DomSignature(1, false, typeof(Int32)));
        }

        // Wrappers for HTMLTableHeaderCellElement
        private static void R83(DomRegistry registry)
        {
            // Header cells inherit the cell members the same way data cells do. They add only
            // scope, a read-write string.
            registry.Type<IHtmlTableHeaderCellElement>("HTMLTableHeaderCellElement").Inherits<IHtmlTableCellElement>().Property<String>("scope", t => t.Scope, (t, v) => t.Scope = v);
        }
    }
}
