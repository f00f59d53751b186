namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

/// <summary>
/// The select element: its options are its option children and those of its optgroup children.
/// A single select shows the last selected option, else, with a display size of 1, the first
/// enabled one.
/// </summary>
sealed class HtmlSelectElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlFormControlElement(owner, localName, prefix, flags), IHtmlSelectElement
{
    private HtmlOptionsCollection? _options;
    private HtmlCollection<IHtmlOptionElement>? _selectedOptions;
    // Set when the value or index selected none, until the options change.
    private Boolean _noneSelected;

    public Boolean IsRequired { get => HasAttribute("required"); set => SetBooleanAttribute("required", value); }
    public Int32 Size { get => GetInteger("size", 0, 0); set => SetInteger("size", value); }
    public Boolean IsMultiple { get => HasAttribute("multiple"); set => SetBooleanAttribute("multiple", value); }
    public String Type => IsMultiple ? "select-multiple" : "select-one";
    public IHtmlOptionsCollection Options => _options ??= new(this, () => GetOptions());
    public IHtmlCollection<IHtmlOptionElement> SelectedOptions => _selectedOptions ??= new(GetSelected);
    public Int32 Length => Options.Length;
    public Int32 SelectedIndex => GetOptions().IndexOf(GetSelected().FirstOrDefault()!);
    [IndexerName("Option")]
    public IHtmlOptionElement? this[Int32 index] => Options[index];
    public IHtmlOptionElement? Item(Int32 index) => Options[index];
    public void AddOption(IHtmlOptionElement element, IHtmlElement? before = null) => Options.Add(element, before);
    public void AddOption(IHtmlOptionsGroupElement element, IHtmlElement? before = null) => Options.Add(element, before);

    /// <summary>
    /// Gets the value of the first selected option, or empty; setting selects the first option of
    /// the value only, or none, until another option is selected or unselected, the options
    /// change or the select is reset.
    /// </summary>
    public String? Value
    {
        get => GetSelected().FirstOrDefault()?.Value ?? String.Empty;
        set
        {
            Deselect();
            var option = GetOptions().FirstOrDefault(m => m.Value == value);
            _noneSelected = option is null;

            if (option is not null)
            {
                option.Selectedness = true;
            }
        }
    }

    /// <summary>
    /// Selects the option at the index only; none for another index.
    /// </summary>
    internal void SelectIndex(Int32 index)
    {
        Deselect();

        if (index >= 0 && index < Length)
        {
            GetOptions()[index].Selectedness = true;
        }
        else
        {
            _noneSelected = true;
        }
    }

    internal void Deselect()
    {
        Reselect();
        GetOptions().ForEach(m => m.Selectedness = false);
    }

    /// <summary>
    /// Lets a single select of display size 1 without a selected option show its first enabled
    /// one again, as the selectedness setting algorithm does.
    /// </summary>
    internal void Reselect() => _noneSelected = false;

    /// <summary>
    /// An option, or an optgroup that holds one, inserted or removed selects again.
    /// </summary>
    internal override void ChildChanged(Node child)
    {
        if (child is HtmlOptionElement || child is HtmlOptionsGroupElement && child.ChildNodes.OfType<HtmlOptionElement>().Any())
        {
            Reselect();
        }
    }

    /// <summary>
    /// A required select misses its value when no option is selected, or only its placeholder: a
    /// first option child of empty value in a single select of display size 1.
    /// </summary>
    protected override ValidityStateFlags Constraints => IsRequired && GetSelected().ToList() is var selected &&
        (selected.Count == 0 || selected is [var only] && !IsMultiple && Size <= 1 && only == GetOptions()[0] && only.Parent == this && only.Value.Length == 0) ?
        ValidityStateFlags.ValueMissing : ValidityStateFlags.None;

    internal override void Reset()
    {
        Reselect();
        GetOptions().ForEach(m => m.Reset());
    }

    private List<HtmlOptionElement> GetOptions() => ChildNodes.OfType<HtmlElement>().SelectMany(m => m switch
    {
        HtmlOptionElement option => [option],
        HtmlOptionsGroupElement group => group.ChildNodes.OfType<HtmlOptionElement>(),
        _ => Enumerable.Empty<HtmlOptionElement>(),
    }).ToList();

    private IEnumerable<HtmlOptionElement> GetSelected()
    {
        var options = GetOptions();

        if (IsMultiple)
        {
            return options.Where(m => m.Selectedness);
        }

        var selected = options.LastOrDefault(m => m.Selectedness) ?? (Size <= 1 && !_noneSelected ? options.FirstOrDefault(m => !m.IsDisabled) : null);
        return selected is null ? [] : [selected];
    }
}
