namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The textarea element: its default value is its text, its value that text until it is set.
/// </summary>
sealed class HtmlTextAreaElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlTextControlElement(owner, localName, prefix, flags), IHtmlTextAreaElement
{
    private String? _value;

    public String Type => "textarea";
    public String DefaultValue { get => TextContent ?? String.Empty; set => TextContent = value; }
    public String? Wrap { get => GetString("wrap"); set => SetString("wrap", value); }
    public Int32 TextLength => Value.Length;
    public Int32 Rows { get => GetInteger("rows", 2, 1); set => SetInteger("rows", value); }
    public Int32 Columns { get => GetInteger("cols", 20, 1); set => SetInteger("cols", value); }

    /// <summary>
    /// Gets the value with its line breaks normalized to line feeds.
    /// </summary>
    public override String Value
    {
        get => (_value ?? DefaultValue).Replace("\r\n", "\n").Replace('\r', '\n');
        set
        {
            _value = value;
            MoveToEnd();
        }
    }

    protected override Boolean IsBarred => IsReadOnly;

    protected override ValidityStateFlags Constraints => IsRequired && Value.Length == 0 ? ValidityStateFlags.ValueMissing : ValidityStateFlags.None;

    internal override void Reset() => _value = null;
}
