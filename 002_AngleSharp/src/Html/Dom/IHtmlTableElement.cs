namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The table element.
/// </summary>
[DomName("HTMLTableElement")]
public interface IHtmlTableElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the caption.
    /// </summary>
    [DomName("caption")]
    IHtmlTableCaptionElement? Caption { get; set; }

    /// <summary>
    /// Gets or sets the head section.
    /// </summary>
    [DomName("tHead")]
    IHtmlTableSectionElement? Head { get; set; }

    /// <summary>
    /// Gets or sets the foot section.
    /// </summary>
    [DomName("tFoot")]
    IHtmlTableSectionElement? Foot { get; set; }

    /// <summary>
    /// Gets the body sections.
    /// </summary>
    [DomName("tBodies")]
    [DomSameObject]
    IHtmlCollection<IHtmlTableSectionElement> Bodies { get; }

    /// <summary>
    /// Gets the visible height in lines.
    /// </summary>
    [DomName("rows")]
    [DomSameObject]
    IHtmlCollection<IHtmlTableRowElement> Rows { get; }

    /// <summary>
    /// Gets or sets the border.
    /// </summary>
    [DomName("border")]
    UInt32 Border { get; set; }

    /// <summary>
    /// Returns the caption, created if missing.
    /// </summary>
    [DomName("createCaption")]
    IHtmlTableCaptionElement CreateCaption();

    /// <summary>
    /// Removes the caption.
    /// </summary>
    [DomName("deleteCaption")]
    void DeleteCaption();

    /// <summary>
    /// Returns the head section, created if missing.
    /// </summary>
    [DomName("createTHead")]
    IHtmlTableSectionElement CreateHead();

    /// <summary>
    /// Removes the head section.
    /// </summary>
    [DomName("deleteTHead")]
    void DeleteHead();

    /// <summary>
    /// Returns the foot section, created if missing.
    /// </summary>
    [DomName("createTFoot")]
    IHtmlTableSectionElement CreateFoot();

    /// <summary>
    /// Removes the foot section.
    /// </summary>
    [DomName("deleteTFoot")]
    void DeleteFoot();

    /// <summary>
    /// Creates and appends a body section.
    /// </summary>
    [DomName("createTBody")]
    IHtmlTableSectionElement CreateBody();

    /// <summary>
    /// Inserts a row at the given index, or at the end for -1.
    /// </summary>
    [DomName("insertRow")]
    IHtmlTableRowElement InsertRowAt(Int32 index = -1);

    /// <summary>
    /// Removes the row at the given index.
    /// </summary>
    [DomName("deleteRow")]
    void RemoveRowAt(Int32 index);
}
