namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

/// <summary>
/// The option element: selected by its selected attribute until its selectedness is set; in a
/// select, the select decides which of its options are selected.
/// </summary>
sealed class HtmlOptionElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlOptionElement
{
    private Boolean? _selectedness;

    public Boolean IsDisabled { get => HasAttribute("disabled"); set => SetBooleanAttribute("disabled", value); }
    public IHtmlFormElement? Form => Select?.Form;
    public String Label { get => GetAttribute("label") ?? Text; set => SetAttribute("label", value); }
    public Boolean IsDefaultSelected { get => HasAttribute("selected"); set => SetBooleanAttribute("selected", value); }
    public String Value { get => GetAttribute("value") ?? Text; set => SetAttribute("value", value); }
    public Int32 Index => Select?.Options.ToList().IndexOf(this) ?? 0;

    public Boolean IsSelected
    {
        get => Select is { } select ? select.SelectedOptions.Contains(this) : Selectedness;
        set
        {
            if (value && Select is { IsMultiple: false } select)
            {
                select.Deselect();
            }
            else if (!value)
            {
                Select?.Reselect();
            }

            _selectedness = value;
        }
    }

    /// <summary>
    /// Gets the text, with its whitespace stripped and collapsed, without that of scripts.
    /// </summary>
    public String Text
    {
        get => String.Join(' ', String.Concat(GetDescendants().OfType<TextNode>().Where(m => m.Parent is not IHtmlScriptElement).Select(m => m.Data))
            .Split(TokenList.Whitespace, StringSplitOptions.RemoveEmptyEntries));
        set => TextContent = value;
    }

    /// <summary>
    /// Gets or sets the own selectedness: as set, else the selected attribute.
    /// </summary>
    internal Boolean Selectedness { get => _selectedness ?? IsDefaultSelected; set => _selectedness = value; }

    /// <summary>
    /// Gets the select whose option this is: its parent, or the parent of its optgroup.
    /// </summary>
    internal HtmlSelectElement? Select => Parent as HtmlSelectElement ?? (Parent as HtmlOptionsGroupElement)?.Parent as HtmlSelectElement;

    internal void Reset() => _selectedness = null;
}
