/*
 * Lists a select's options and forwards selection and insertion to that select.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Collections.Generic;

/// <summary>
/// The options of a select.
/// </summary>
sealed class HtmlOptionsCollection(HtmlSelectElement select, Func<IEnumerable<IHtmlOptionElement>> options)
    : HtmlCollection<IHtmlOptionElement>(options), IHtmlOptionsCollection
{
    /// <summary>
    /// Setting an index outside the options selects none, through SelectIndex.
    /// </summary>
    public Int32 SelectedIndex { get => select.SelectedIndex; set => select.SelectIndex(value); }

    /// <summary>
    /// The new option goes into the parent of before, such as an optgroup, or into the select
    /// itself; a null before appends it.
    /// </summary>
    public void Add(IHtmlOptionElement element, IHtmlElement? before = null) => (before?.Parent ?? select).InsertBefore(element, before);

    public void Add(IHtmlOptionsGroupElement element, IHtmlElement? before = null) => (before?.Parent ?? select).InsertBefore(element, before);

    public void Remove(Int32 index)
    {
        // An index out of range leaves the options unchanged.
        if (index >= 0 && index < Length)
        {
            this[index].Remove();
        }
    }
}
