namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The base of the input and textarea elements: their text attributes and their selection, which
/// moves to the end when the value is set.
/// </summary>
abstract class HtmlTextControlElement(Document owner, String localName, String? prefix, NodeFlags flags)
    : HtmlFormControlElement(owner, localName, prefix, flags)
{
    private Int32 _selectionStart;
    private Int32 _selectionEnd;

    public abstract String Value { get; set; }
    public Boolean IsRequired { get => HasAttribute("required"); set => SetBooleanAttribute("required", value); }
    public Boolean IsReadOnly { get => HasAttribute("readonly"); set => SetBooleanAttribute("readonly", value); }
    public Int32 MaxLength { get => GetInteger("maxlength", -1, 0); set => SetInteger("maxlength", value >= 0 ? value : throw new DomException(DomError.IndexSize)); }
    public String? Placeholder { get => GetString("placeholder"); set => SetString("placeholder", value); }
    public String? DirectionName { get => GetString("dirname"); set => SetString("dirname", value); }
    public String? SelectionDirection { get; private set; } = "none";
    public Int32 SelectionStart { get => Math.Min(_selectionStart, SelectionEnd); set => Select(value, Math.Max(value, SelectionEnd), SelectionDirection); }
    public Int32 SelectionEnd { get => Math.Min(_selectionEnd, Value.Length); set => Select(SelectionStart, value, SelectionDirection); }

    public void SelectAll() => Select(0, Value.Length);

    /// <summary>
    /// Selects the range, clamped to the value; the direction is forward, backward or none.
    /// </summary>
    public void Select(Int32 selectionStart, Int32 selectionEnd, String? selectionDirection = null)
    {
        _selectionEnd = Math.Clamp(selectionEnd, 0, Value.Length);
        _selectionStart = Math.Clamp(selectionStart, 0, _selectionEnd);
        SelectionDirection = selectionDirection is "forward" or "backward" ? selectionDirection : "none";
    }

    /// <summary>
    /// Moves the cursor to the end of the value, selecting nothing.
    /// </summary>
    protected void MoveToEnd() => Select(Value.Length, Value.Length);
}
