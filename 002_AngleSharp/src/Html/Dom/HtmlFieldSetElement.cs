namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

/// <summary>
/// The fieldset element: its listed descendants; it is barred from constraint validation.
/// </summary>
sealed class HtmlFieldSetElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlFormControlElement(owner, localName, prefix, flags), IHtmlFieldSetElement
{
    private HtmlFormControlsCollection? _elements;

    public String Type => "fieldset";
    public IHtmlFormControlsCollection Elements => _elements ??= new(() => GetDescendants().OfType<HtmlFormControlElement>());
    protected override Boolean IsBarred => true;
}
