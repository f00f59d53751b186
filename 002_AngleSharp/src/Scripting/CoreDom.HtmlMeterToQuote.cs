namespace AngleSharp.Scripting;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;

#region Types

/// <summary>
/// The script-related DOM objects.
/// </summary>
public static partial class CoreDom
{
    /// <summary>
    /// Maps the meter's script names onto element members, with "min" and "max" going to Minimum
    /// and Maximum. All six numeric members use double, so script numbers pass through without
    /// integer truncation. The setters hand values straight to the element, so any clamping between
    /// the bounds is the element's job, not this registration's.
    /// </summary>
    static void R58(DomRegistry registry)
    {
        // "labels" has no setter, so scripts can read the associated labels but never assign them.
        registry.Type<IHtmlMeterElement>("HTMLMeterElement").Inherits<IHtmlElement>()
            .Property<INodeList>("labels", t => t.Labels)
            .Property<double>("value", t => t.Value, (t, v) => t.Value = v)
            .Property<double>("min", t => t.Minimum, (t, v) => t.Minimum = v)
            .Property<double>("max", t => t.Maximum, (t, v) => t.Maximum = v)
            .Property<double>("low", t => t.Low, (t, v) => t.Low = v)
            .Property<double>("high", t => t.High, (t, v) => t.High = v)
            .Property<double>("optimum", t => t.Optimum, (t, v) => t.Optimum = v);
    }

    static void R59(DomRegistry registry)
    {
        // "cite" maps to Citation. Both members are plain read/write strings.
        registry.Type<IHtmlModElement>("HTMLModElement").Inherits<IHtmlElement>()
            .Property<String>("cite", t => t.Citation, (t, v) => t.Citation = v)
            .Property<String>("dateTime", t => t.DateTime, (t, v) => t.DateTime = v);
    }

    static void R60(DomRegistry registry)
    {
        // The four validity members match the output element's registration, so both expose the
        // same constraint-validation surface. "data" maps to Source, and width and height map to
        // the int DisplayWidth and DisplayHeight. "form", "contentDocument" and "contentWindow"
        // have no setter.
        registry.Type<IHtmlObjectElement>("HTMLObjectElement").Inherits<IHtmlElement>()
            .Property<bool>("willValidate", t => t.WillValidate)
            .Property<IValidityState>("validity", t => t.Validity)
            .Property<string>("validationMessage", t => t.ValidationMessage)
            .Method("checkValidity", (t, a) => t.CheckValidity(), new DomSignature(Array.Empty<Type>()))
            .Method("setCustomValidity", (t, a) => t.SetCustomValidity(a.Get<string>(0)), new DomSignature(1, false, new[] { typeof(string) }))
            .Property<string>("data", t => t.Source, (t, v) => t.Source = v)
            .Property<string>("type", t => t.Type, (t, v) => t.Type = v)
            .Property<bool>("typeMustMatch", t => t.TypeMustMatch, (t, v) => t.TypeMustMatch = v)
            .Property<string>("name", t => t.Name, (t, v) => t.Name = v)
            .Property<string>("useMap", t => t.UseMap, (t, v) => t.UseMap = v)
            .Property<IHtmlFormElement>("form", t => t.Form)
            .Property<int>("width", t => t.DisplayWidth, (t, v) => t.DisplayWidth = v)
            .Property<int>("height", t => t.DisplayHeight, (t, v) => t.DisplayHeight = v)
            .Property<IDocument>("contentDocument", t => t.ContentDocument)
            .Property<IWindow>("contentWindow", t => t.ContentWindow);
    }

    static void R61(DomRegistry registry)
    {
        // "disabled", "defaultSelected" and "selected" map to the Is-prefixed members. Default and
        // current selection stay separate properties. "index" is read-only.
        registry.Type<IHtmlOptionElement>("HTMLOptionElement").Inherits<IHtmlElement>()
            .Property<bool>("disabled", t => t.IsDisabled, (t, v) => t.IsDisabled = v)
            .Property<IHtmlFormElement>("form", t => t.Form)
            .Property<string>("label", t => t.Label, (t, v) => t.Label = v)
            .Property<bool>("defaultSelected", t => t.IsDefaultSelected, (t, v) => t.IsDefaultSelected = v)
            .Property<bool>("selected", t => t.IsSelected, (t, v) => t.IsSelected = v)
            .Property<string>("value", t => t.Value, (t, v) => t.Value = v)
            .Property<string>("text", t => t.Text, (t, v) => t.Text = v)
            .Property<int>("index", t => t.Index);
    }

    static void R62(DomRegistry registry)
    {
        // Both "add" entries share one script name and differ only in the type of their first
        // argument, so the argument types decide which one applies. The second argument is
        // optional and falls back to null. "remove" takes a numeric index. The casts pick the
        // integer indexer from IReadOnlyList and the string indexer from IHtmlCollection, because
        // the collection type offers both.
        registry.Type<IHtmlOptionsCollection>("HTMLOptionsCollection").Inherits<IHtmlCollection<IHtmlOptionElement>>()
            .Property<int>("selectedIndex", t => t.SelectedIndex, (t, v) => t.SelectedIndex = v)
            .Method("add", (t, a) => t.Add(a.Get<IHtmlOptionElement>(0), a.Get<IHtmlElement>(1, null)), new DomSignature(1, false, new[] { typeof(IHtmlOptionElement), typeof(IHtmlElement) }))
            .Method("add", (t, a) => t.Add(a.Get<IHtmlOptionsGroupElement>(0), a.Get<IHtmlElement>(1, null)), new DomSignature(1, false, new[] { typeof(IHtmlOptionsGroupElement), typeof(IHtmlElement) }))
            .Method("remove", (t, a) => t.Remove(a.Get<Int32>(0)), new DomSignature(1, false, new[] { typeof(int) }))
            .Indexer((t, i) => ((IReadOnlyList<IHtmlOptionElement>)t)[i])
            .Collection(t => t.Length, (t, i) => ((IReadOnlyList<IHtmlOptionElement>)t)[i])
            .NamedIndexer<IHtmlOptionElement>((t, n) => ((IHtmlCollection<IHtmlOptionElement>)t)[n], null);
    }

    static void R63(DomRegistry registry)
    {
        registry.Type<IHtmlOptionsGroupElement>("HTMLOptGroupElement").Inherits<IHtmlElement>()
            .Property<bool>("disabled", t => t.IsDisabled, (t, v) => t.IsDisabled = v)
            .Property<String>("label", t => t.Label, (t, v) => t.Label = v);
    }

    static void R64(DomRegistry registry)
    {
        // "reversed" maps to IsReversed. "start" is an int and "type" a string, all writable.
        registry.Type<IHtmlOrderedListElement>("HTMLOListElement").Inherits<IHtmlElement>()
            .Property<bool>("reversed", t => t.IsReversed, (t, v) => t.IsReversed = v)
            .Property<int>("start", t => t.Start, (t, v) => t.Start = v)
            .Property<String>("type", t => t.Type, (t, v) => t.Type = v);
    }

    static void R65(DomRegistry registry)
    {
        // "htmlFor" has no setter and is flagged SameObject, so scripts must get the same token
        // list instance on every read. "type" and "form" are read-only.
        registry.Type<IHtmlOutputElement>("HTMLOutputElement").Inherits<IHtmlElement>()
            .Property<bool>("willValidate", t => t.WillValidate)
            .Property<IValidityState>("validity", t => t.Validity)
            .Property<string>("validationMessage", t => t.ValidationMessage)
            .Method("checkValidity", (t, a) => t.CheckValidity(), new DomSignature(Array.Empty<Type>()))
            .Method("setCustomValidity", (t, a) => t.SetCustomValidity(a.Get<string>(0)), new DomSignature(1, false, new[] { typeof(string) }))
            .Property<ISettableTokenList>("htmlFor", t => t.HtmlFor, null, DomPropertyFlags.SameObject)
            .Property<string>("defaultValue", t => t.DefaultValue, (t, v) => t.DefaultValue = v)
            .Property<string>("value", t => t.Value, (t, v) => t.Value = v)
            .Property<INodeList>("labels", t => t.Labels)
            .Property<string>("type", t => t.Type)
            .Property<IHtmlFormElement>("form", t => t.Form)
            .Property<String>("name", t => t.Name, (t, v) => t.Name = v);
    }

    static void R66(DomRegistry registry)
    {
        // This element has no members of its own. It is registered so that its interface name and
        // its inheritance from HTMLElement are known to scripts.
        registry.Type<IHtmlParagraphElement>("HTMLParagraphElement").Inherits<IHtmlElement>();
    }

    static void R67(DomRegistry registry)
    {
        registry.Type<IHtmlParamElement>("HTMLParamElement").Inherits<IHtmlElement>()
            .Property<String>("name", t => t.Name, (t, v) => t.Name = v)
            .Property<String>("value", t => t.Value, (t, v) => t.Value = v);
    }

    static void R68(DomRegistry registry)
    {
        // This element has no own members. The registration only supplies its name and its
        // HTMLElement base.
        registry.Type<IHtmlPictureElement>("HTMLPictureElement").Inherits<IHtmlElement>();
    }

    static void R69(DomRegistry registry)
    {
        // This element has no own members. The registration only supplies its name and its
        // HTMLElement base.
        registry.Type<IHtmlPreElement>("HTMLPreElement").Inherits<IHtmlElement>();
    }

    static void R70(DomRegistry registry)
    {
        // "max" maps to Maximum. "position" has no setter because it is derived from value and
        // max.
        registry.Type<IHtmlProgressElement>("HTMLProgressElement").Inherits<IHtmlElement>()
            .Property<INodeList>("labels", t => t.Labels)
            .Property<double>("value", t => t.Value, (t, v) => t.Value = v)
            .Property<double>("max", t => t.Maximum, (t, v) => t.Maximum = v)
            .Property<double>("position", t => t.Position);
    }

    static void R71(DomRegistry registry)
    {
        // "cite" maps to Citation, as it does for HTMLModElement.
        registry.Type<IHtmlQuoteElement>("HTMLQuoteElement").Inherits<IHtmlElement>()
            .Property<String>("cite", t => t.Citation, (t, v) => t.Citation = v);
    }
}

#endregion
