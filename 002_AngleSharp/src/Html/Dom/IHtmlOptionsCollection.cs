namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The options of a select element.
/// </summary>
[DomName("HTMLOptionsCollection")]
public interface IHtmlOptionsCollection : IHtmlCollection<IHtmlOptionElement>
{
    /// <summary>
    /// Gets or sets the selected index.
    /// </summary>
    [DomName("selectedIndex")]
    Int32 SelectedIndex { get; set; }

    /// <summary>
    /// Adds the option before the given element.
    /// </summary>
    [DomName("add")]
    void Add(IHtmlOptionElement element, IHtmlElement? before = null);

    /// <summary>
    /// Adds the option group before the given element.
    /// </summary>
    [DomName("add")]
    void Add(IHtmlOptionsGroupElement element, IHtmlElement? before = null);

    /// <summary>
    /// Removes the option at the given index.
    /// </summary>
    [DomName("remove")]
    void Remove(Int32 index);
}
