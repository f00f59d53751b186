/*
 * Checks HTML element behaviour on elements built directly through the DOM rather than parsed from
 * markup. Covered areas are document shortcuts, form ownership and control lists, reflected
 * attributes, select and input state, validity and events, tables, labels, dialogs, details and
 * templates. The registered scripting members and some URL and marquee rules are checked as well.
 * Most tests build their tree with the Add helper, so every element comes from the same owner
 * document. Assertions within a test depend on the state left by earlier steps, so their order
 * matters.
 */
namespace AngleSharp.Tests;

using AngleSharp.Dom;
using AngleSharp.Dom.Geometry;
using AngleSharp.Html.Dom;
using AngleSharp.Scripting;
using AngleSharp.Stubs;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class HtmlElementTests
{
    /// <summary>
    /// Creates the element through the parent's owner document and appends it. It returns the child
    /// as Element so the caller can cast it to the interface it needs.
    /// </summary>
    private static Element Add(INode parent, String name) => (Element)parent.AppendChild(((Node)parent).Owner!.CreateElement(name));

    [Fact]
    public void DocumentFindsItsElementsAndFormsTheirControls()
    {
        // RecordingElementHost backs the custom-element registry, so the "my-field" definition
        // below has a host for its constructor.
        var window = new BrowsingContext(new RecordingElementHost()).Window;
        var document = window.Document;
        window.CustomElements().Define("my-field", new RecordingElementHost.Constructor());
        var html = (Element)document.AppendChild(document.CreateElement("html"));
        var head = Add(html, "head");
        var body = Add(html, "body");
        var form = (IHtmlFormElement)Add(body, "form");
        var text = (IHtmlInputElement)Add(form, "input");
        var image = (IHtmlInputElement)Add(form, "input");
        var select = (IHtmlSelectElement)Add(form, "select");
        var field = (IHtmlElement)Add(form, "my-field");
        var outside = (IHtmlInputElement)Add(body, "input");
        var img = (IHtmlImageElement)Add(body, "img");
        // An input of type image is left out of the form's control list.
        image.Type = "image";
        // The form attribute names an id that is only assigned on the next line. The association
        // must follow that later id change.
        outside.SetAttribute("form", "f");
        form.Id = "f";

        Assert.Same(head, document.Head);
        Assert.Same(body, document.Body);
        Assert.Same(form, Assert.Single(document.Forms));
        Assert.Same(img, Assert.Single(document.Images));
        // Only the text input, the select and the input tied in by the form attribute are listed.
        // The image input and the custom element are not.
        Assert.Equal<IHtmlElement>([text, select, outside], form.Elements);
        // Position 1 in the control list is the select, whether the indexer resolves the string or
        // the integer.
        Assert.Same(select, form["1"] ?? form[1]);
        // The custom element's internals report the enclosing form.
        Assert.Same(form, field.AttachInternals().Form);
        Assert.Same(form, outside.Form);

        // Adding a base element changes how relative URLs resolve. The src property below then
        // returns the absolute URL, while the attribute keeps the raw text.
        Add(head, "base").SetAttribute("href", "https://example.org/dir/");
        img.Source = "a.png";
        Assert.Equal("https://example.org/dir/a.png", img.Source);
        Assert.Equal("a.png", img.GetAttribute("src"));
        text.Name = "q";
        Assert.Equal("q", text.GetAttribute("name"));
        text.IsReadOnly = true;
        // A true boolean property is stored as an empty attribute, and false removes the
        // attribute.
        Assert.Equal(String.Empty, text.GetAttribute("readonly"));
        text.IsReadOnly = false;
        Assert.False(text.HasAttribute("readonly"));
        // With no attribute, size is 20. " 5x" parses as 5 after the leading space is skipped and
        // the trailing text is ignored, and "0" falls back to 20.
        Assert.Equal(20, text.Size);
        text.SetAttribute("size", " 5x");
        Assert.Equal(5, text.Size);
        text.SetAttribute("size", "0");
        Assert.Equal(20, text.Size);
        // Method is an enumerated attribute. "POST" reads back lowercase, and an unknown value
        // such as "put" reads as the default "get".
        Assert.Equal("get", form.Method);
        form.Method = "POST";
        Assert.Equal("post", form.Method);
        form.Method = "put";
        Assert.Equal("get", form.Method);
    }

    [Fact]
    public void SelectAndInputComputeTheirState()
    {
        var document = new BrowsingContext().Window.Document;
        var form = (IHtmlFormElement)document.AppendChild(document.CreateElement("form"));
        var select = (IHtmlSelectElement)Add(form, "select");
        var a = (IHtmlOptionElement)Add(select, "option");
        var group = Add(select, "optgroup");
        var b = (IHtmlOptionElement)Add(group, "option");
        var c = (IHtmlOptionElement)Add(group, "option");
        a.IsDisabled = true;
        b.Value = "b";
        c.TextContent = "  see \n here ";

        // The first option is disabled, so the default selection falls on the next one, at index
        // 1.
        Assert.Equal(1, select.SelectedIndex);
        c.IsSelected = true;
        // Selecting c deselects b, because the select holds a single selection.
        Assert.Equal(2, select.SelectedIndex);
        Assert.False(b.IsSelected);
        // Without a value attribute, an option's value is its text with outer whitespace stripped
        // and inner runs collapsed to one space.
        Assert.Equal("see here", select.Value);
        // Setting the index directly selects option a even though it is disabled.
        select.Options.SelectedIndex = 0;
        Assert.Same(a, Assert.Single(select.SelectedOptions));
        // A value that matches no option clears the selection.
        select.Value = "nothing";
        Assert.Equal(-1, select.SelectedIndex);
        Add(select, "option");
        // Inserting an option while nothing is selected reruns the default choice, which again
        // lands on index 1.
        Assert.Equal(1, select.SelectedIndex);
        select.Options.SelectedIndex = -1;
        Assert.Equal(-1, select.SelectedIndex);
        // Removing and re-adding the last option also reruns the default choice. A form reset does
        // the same.
        select.AppendChild(select.RemoveChild(select.LastChild!));
        Assert.Equal(1, select.SelectedIndex);
        form.Reset();
        Assert.Equal(1, select.SelectedIndex);

        var input = (IHtmlInputElement)Add(form, "input");
        var invalid = new List<String>();
        input.AddEventListener("invalid", (sender, ev) => invalid.Add(ev.Type));
        input.IsRequired = true;
        // A required input with an empty value is missing its value. The form check then fails and
        // fires one "invalid" event at the input.
        Assert.True(input.Validity.IsValueMissing);
        Assert.False(form.CheckValidity());
        Assert.Equal(["invalid"], invalid);
        input.Value = "x";
        Assert.Equal("x", input.Value);
        // Setting the value property changes the current value only, and no value attribute
        // appears.
        Assert.Null(input.GetAttribute("value"));
        Assert.True(input.CheckValidity());
        input.SetCustomValidity("Not this one.");
        Assert.True(input.Validity.IsCustomError);
        Assert.False(input.Validity.IsValid);
        Assert.Equal("Not this one.", input.ValidationMessage);
        // Clearing the custom message with an empty string makes the control valid again before
        // the pattern test.
        input.SetCustomValidity(String.Empty);
        input.Pattern = "[a-z]+";
        input.Value = "X1";
        // The pattern must match the whole value, so "X1" fails against [a-z]+.
        Assert.True(input.Validity.IsPatternMismatch);
        input.Type = "number";
        input.Minimum = "2";
        input.Value = "1";
        Assert.True(input.Validity.IsRangeUnderflow);
        // With the default step of 1, three steps up take 1 to 4.
        input.StepUp(3);
        Assert.Equal(4, input.ValueAsNumber);

        var first = (IHtmlInputElement)Add(form, "input");
        var second = (IHtmlInputElement)Add(form, "input");
        foreach (var radio in new[] { first, second })
        {
            radio.Type = "radio";
            radio.Name = "r";
            radio.IsDefaultChecked = true;
        }

        first.IsChecked = true;
        // The radios share the name "r", so checking the first unchecks the second.
        Assert.False(second.IsChecked);
        // A radio with no value attribute reports "on".
        Assert.Equal("on", first.Value);
        Assert.Null(input.Files);
        input.Type = "file";
        // Files is null unless the type is file. After switching, it is an empty list.
        Assert.Equal(0, input.Files!.Length);
        // A file input refuses a non-empty value with InvalidState, and a negative MinLength is
        // refused with IndexSize.
        Assert.Equal(DomError.InvalidState, Assert.Throws<DomException>(() => input.Value = "C:\\a.txt").Code);
        Assert.Equal(DomError.IndexSize, Assert.Throws<DomException>(() => input.MinLength = -1).Code);
        input.Type = "email";
        input.IsMultiple = true;
        input.Value = "a@b.c, d@e.f\t,";
        // For a multiple email input, each comma-separated entry is trimmed and the entries are
        // rejoined with bare commas. An empty last entry is kept.
        Assert.Equal("a@b.c,d@e.f,", input.Value);
    }

    [Fact]
    public void TablesLabelsDialogsAndDetails()
    {
        var document = new BrowsingContext().Window.Document;
        var root = (Element)document.AppendChild(document.CreateElement("div"));
        var table = (IHtmlTableElement)Add(root, "table");
        // The table has no section yet, so the row goes into a new tbody.
        var bodyRow = table.InsertRowAt();
        var headRow = table.CreateHead().InsertRowAt();
        table.CreateCaption();
        // Index 1 in the table's rows is bodyRow, because head rows count first. The new row is
        // therefore inserted before bodyRow, in the same tbody.
        var middle = table.InsertRowAt(1);

        Assert.Equal<IHtmlTableRowElement>([headRow, middle, bodyRow], table.Rows);
        // The caption is placed first and the thead before the tbody, whatever order they were
        // created in.
        Assert.Equal(["caption", "thead", "tbody"], [.. table.Children.Select(m => m.LocalName)]);
        Assert.Same(bodyRow.Parent, middle.Parent);
        // Index counts every table row (thead row, middle, bodyRow), while IndexInSection counts
        // only rows of the tbody.
        Assert.Equal(2, bodyRow.Index);
        Assert.Equal(1, bodyRow.IndexInSection);
        var td = bodyRow.InsertCellAt();
        // Index 0 inserts the header cell before the td, which moves the td to index 1.
        bodyRow.InsertCellAt(0, TableCellKind.Th);
        Assert.Equal(["th", "td"], [.. bodyRow.Cells.Select(m => m.LocalName)]);
        Assert.Equal(1, td.Index);
        // There are 3 rows, so index 4 is past the end and throws. Index -1 removes the last row.
        Assert.Equal(DomError.IndexSize, Assert.Throws<DomException>(() => table.InsertRowAt(4)).Code);
        table.RemoveRowAt(-1);
        Assert.Equal(2, table.Rows.Length);

        var label = (IHtmlLabelElement)Add(root, "label");
        var meter = Add(label, "meter");
        var output = (IHtmlOutputElement)Add(root, "output");
        // A label without a for attribute labels its first labelable descendant. After for is set,
        // the label targets the element with that id.
        Assert.Same(meter, label.Control);
        output.Id = "o";
        label.HtmlFor = "o";
        Assert.Same(output, label.Control);
        Assert.Same(label, Assert.Single(output.Labels));

        var dialog = (IHtmlDialogElement)document.CreateElement("dialog");
        var events = new List<String>();
        dialog.AddEventListener("close", (sender, ev) => events.Add(ev.Type));
        // A dialog that is not in a document cannot be shown modally.
        Assert.Equal(DomError.InvalidState, Assert.Throws<DomException>(() => dialog.ShowModal()).Code);
        root.AppendChild(dialog);
        dialog.ShowModal();
        Assert.True(dialog.Open);
        Assert.True(HtmlDialogMemberExtensions.GetIsModal(dialog));
        // Show on a dialog that is already open modally throws.
        Assert.Throws<DomException>(() => dialog.Show());
        dialog.Close("done");
        // The dialog is already closed, so the second Close changes nothing. The return value
        // stays "done" and no second close event fires.
        dialog.Close("again");
        Assert.False(dialog.Open);
        Assert.False(HtmlDialogMemberExtensions.GetIsModal(dialog));
        Assert.Equal("done", dialog.ReturnValue);
        Assert.Equal(["close"], events);

        var details = (IHtmlDetailsElement)Add(root, "details");
        details.AddEventListener("toggle", (sender, ev) => events.Add(ev.Type));
        details.IsOpen = true;
        // Setting the details open twice toggles once, and removing the attribute toggles again.
        // The list still holds the dialog's earlier "close".
        details.IsOpen = true;
        details.RemoveAttribute("open");
        Assert.Equal(["close", "toggle", "toggle"], events);

        var template = (IHtmlTemplateElement)Add(root, "template");
        template.Content.AppendChild(document.CreateTextNode("x"));
        // The clone copies the template's contents, but they belong to a document other than this
        // one.
        var clone = (IHtmlTemplateElement)template.Clone();
        Assert.Equal(("x", false), (clone.Content.TextContent, clone.Content.Owner == document));
    }

    [Fact]
    public void CoreDomMembersRunOnCreatedElements()
    {
        // CoreDom registers its member table into the recording registry. The test then calls
        // members by their script names.
        var registry = new RecordingRegistry();
        CoreDom.Register(registry);
        var types = registry.Types;
        var document = new BrowsingContext().Window.Document;
        var table = types["Document"].Members["createElement"][0].Call(document, "table")!;

        // The created table has no section, so insertRow puts the row in a new tbody. The rows
        // getter then lists exactly that row.
        var row = types["HTMLTableElement"]["insertRow"].Call(table);
        var rows = (IHtmlCollection<IHtmlTableRowElement>)types["HTMLTableElement"]["rows"].Get!(table)!;
        Assert.Same(row, Assert.Single(rows));
        Assert.Equal("tbody", ((IElement)row!).ParentElement!.LocalName);
    }

    [Fact]
    public void Scale3dSelfUrlPathsAndMarqueeLoopFollowTheStandards()
    {
        var marquee = (IHtmlMarqueeElement)new BrowsingContext().Window.Document.CreateElement("marquee");
        marquee.SetAttribute("loop", "0");
        // A loop of "0" is invalid and reads as -1. Setting -5 leaves the attribute as "0", while
        // a positive value such as 3 is stored.
        var zero = marquee.Loop;
        marquee.Loop = -5;

        // Scale3dSelf marks the matrix 3D even with a scale of 1.
        Assert.False(new DomMatrix().Scale3dSelf(1, 0, 0, 5).Is2D);
        Assert.Equal((-1, "0"), (zero, marquee.GetAttribute("loop")));
        marquee.Loop = 3;
        Assert.Equal(3, marquee.Loop);
        // Percent escapes in paths stay encoded, and "|" in a path is kept as written.
        Assert.Equal(("/%41", "http://a/%7E", "/b|c"), (new Url("http://a/%41").PathName, new Url("http://a/%7E").Href, new Url("http://a/b|c").PathName));
        // A file URL with a drive letter keeps the letter as the first path segment.
        Assert.Equal(("/C:/x", "file:///C:/x"), (new Url("file:///C:/x").PathName, new Url("file:///C:/x").Href));
    }
}
