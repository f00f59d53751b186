namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The output element: its value is its text; its default value is the text until the value is
/// set. It is barred from constraint validation.
/// </summary>
sealed class HtmlOutputElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlFormControlElement(owner, localName, prefix, flags), IHtmlOutputElement
{
    private TokenList? _htmlFor;
    private String? _defaultValue;

    public ISettableTokenList HtmlFor => _htmlFor ??= new TokenList(this, "for");
    public String Type => "output";

    public String DefaultValue
    {
        get => _defaultValue ?? Value;
        set
        {
            if (_defaultValue is null)
            {
                TextContent = value;
            }
            else
            {
                _defaultValue = value;
            }
        }
    }

    public String Value
    {
        get => TextContent ?? String.Empty;
        set
        {
            _defaultValue = DefaultValue;
            TextContent = value;
        }
    }

    protected override Boolean IsBarred => true;

    internal override void Reset()
    {
        TextContent = DefaultValue;
        _defaultValue = null;
    }
}
