namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

/// <summary>
/// The thead, tbody and tfoot elements: their rows.
/// </summary>
sealed class HtmlTableSectionElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlTableSectionElement
{
    private HtmlCollection<IHtmlTableRowElement>? _rows;

    public IHtmlCollection<IHtmlTableRowElement> Rows => _rows ??= new(() => ChildNodes.OfType<HtmlTableRowElement>());

    public IHtmlTableRowElement InsertRowAt(Int32 index = -1)
    {
        var row = Create<HtmlTableRowElement>("tr");
        InsertBefore(row, ItemAt(Rows, index));
        return row;
    }

    public void RemoveRowAt(Int32 index) => RemoveItemAt(Rows, index);

    /// <summary>
    /// Gets the item to insert before: null to append for -1 or the length, else the item at
    /// the index; other indexes are an IndexSizeError.
    /// </summary>
    internal static IElement? ItemAt<T>(IHtmlCollection<T> items, Int32 index) where T : IElement =>
        index < -1 || index > items.Length ? throw new DomException(DomError.IndexSize) :
        index == -1 || index == items.Length ? null : items[index];

    /// <summary>
    /// Removes the item at the index, or the last one for -1; other indexes are an
    /// IndexSizeError.
    /// </summary>
    internal static void RemoveItemAt<T>(IHtmlCollection<T> items, Int32 index) where T : IElement
    {
        if (index == -1)
        {
            items.LastOrDefault()?.Remove();
        }
        else if (index < 0 || index >= items.Length)
        {
            throw new DomException(DomError.IndexSize);
        }
        else
        {
            items[index].Remove();
        }
    }
}
