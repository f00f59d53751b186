/*
 * Builds and edits a table's caption, thead, tfoot and tbody children and lists its rows. Rows
 * come in order: thead rows first, then tr children and tbody rows in document order, then tfoot
 * rows, so a tfoot written before a body still yields its rows last. The Head and Foot setters
 * share SetSection, which checks the local name, removes the old section and inserts the new one:
 * a head after any caption and colgroup, and a foot at the end.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The table element: its caption, sections and rows, the head's rows first and the foot's last.
/// </summary>
sealed class HtmlTableElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlTableElement
{
    private HtmlCollection<IHtmlTableSectionElement>? _bodies;
    private HtmlCollection<IHtmlTableRowElement>? _rows;

    public IHtmlTableCaptionElement? Caption
    {
        get => ChildNodes.OfType<HtmlTableCaptionElement>().FirstOrDefault();
        set
        {
            // Removing the current caption first keeps a new one from sitting behind an old one,
            // which Caption would still return.
            DeleteCaption();

            if (value is not null)
            {
                InsertBefore(value, FirstChild);
            }
        }
    }

    public IHtmlTableSectionElement? Head
    {
        get => Section("thead");
        set => SetSection("thead", value, true);
    }

    public IHtmlTableSectionElement? Foot
    {
        get => Section("tfoot");
        set => SetSection("tfoot", value, false);
    }

    public IHtmlCollection<IHtmlTableSectionElement> Bodies => _bodies ??= new(() => Sections("tbody"));

    /// <summary>
    /// Thead and tfoot sections met in the middle pass are skipped, since only tbody sections match
    /// there.
    /// </summary>
    public IHtmlCollection<IHtmlTableRowElement> Rows => _rows ??= new(() =>
        Sections("thead").SelectMany(m => m.Rows)
            .Concat(ChildNodes.OfType<HtmlElement>().SelectMany<HtmlElement, IHtmlTableRowElement>(m => m switch
            {
                HtmlTableRowElement row => [row],
                HtmlTableSectionElement { LocalName: "tbody" } body => body.Rows,
                _ => Array.Empty<IHtmlTableRowElement>(),
            }))
            .Concat(Sections("tfoot").SelectMany(m => m.Rows)));

    /// <summary>
    /// The integer is cast to UInt32 on read and back to Int32 on write.
    /// </summary>
    public UInt32 Border { get => (UInt32)GetInteger("border", 0, 0); set => SetInteger("border", (Int32)value); }

    public IHtmlTableCaptionElement CreateCaption() => Caption ?? (IHtmlTableCaptionElement)InsertBefore(Create<HtmlTableCaptionElement>("caption"), FirstChild);

    public void DeleteCaption() => Caption?.Remove();

    /// <summary>
    /// An existing head is returned rather than a second one being created.
    /// </summary>
    public IHtmlTableSectionElement CreateHead() => Head ?? (IHtmlTableSectionElement)InsertBefore(Create<HtmlTableSectionElement>("thead"), AfterHeadPlace);

    public void DeleteHead() => Head?.Remove();

    public IHtmlTableSectionElement CreateFoot() => Foot ?? (IHtmlTableSectionElement)AppendChild(Create<HtmlTableSectionElement>("tfoot"));

    public void DeleteFoot() => Foot?.Remove();

    /// <summary>
    /// The body goes after the last tbody; with no tbody, or with the last one as the final child,
    /// the null reference appends it.
    /// </summary>
    public IHtmlTableSectionElement CreateBody() =>
        (IHtmlTableSectionElement)InsertBefore(Create<HtmlTableSectionElement>("tbody"), Sections("tbody").LastOrDefault()?.NextSibling);

    public IHtmlTableRowElement InsertRowAt(Int32 index = -1)
    {
        var rows = Rows;
        var before = HtmlTableSectionElement.ItemAt(rows, index);

        // An empty table hands the row to the last tbody, or to a new one, so the row lands inside
        // a body.
        if (rows.Length == 0)
        {
            return (Bodies.LastOrDefault() ?? CreateBody()).InsertRowAt();
        }

        var row = Create<HtmlTableRowElement>("tr");
        // Without a row at the index, the new row is added at the end of the last row's parent.
        var parent = (before ?? rows[rows.Length - 1]).Parent!;
        parent.InsertBefore(row, before);
        return row;
    }

    public void RemoveRowAt(Int32 index) => HtmlTableSectionElement.RemoveItemAt(Rows, index);

    /// <summary>
    /// The first child that is neither a caption nor a colgroup: a thead goes before it.
    /// </summary>
    private INode? AfterHeadPlace => ChildNodes.OfType<Node>().FirstOrDefault(m => m is not (HtmlTableCaptionElement or HtmlTableColumnElement { LocalName: "colgroup" }));

    private IHtmlTableSectionElement? Section(String name) => Sections(name).FirstOrDefault();

    private IEnumerable<HtmlTableSectionElement> Sections(String name) =>
        ChildNodes.OfType<HtmlTableSectionElement>().Where(m => m.LocalName == name);

    private void SetSection(String name, IHtmlTableSectionElement? value, Boolean first)
    {
        if (value is not null && value.LocalName != name)
        {
            // A section with another name, such as a tbody given as Head, throws HierarchyRequest.
            throw new DomException(DomError.HierarchyRequest);
        }

        // Only the first section of that name is removed before the new one is inserted.
        Section(name)?.Remove();

        if (value is not null)
        {
            InsertBefore(value, first ? AfterHeadPlace : null);
        }
    }
}
