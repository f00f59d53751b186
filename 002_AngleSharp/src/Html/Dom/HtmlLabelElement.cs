namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

/// <summary>
/// The label element: its control is the element that its for attribute names, else its first
/// labelable descendant.
/// </summary>
sealed class HtmlLabelElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlLabelElement
{
    public IHtmlFormElement? Form => (Control as HtmlFormControlElement)?.Form;
    public String? HtmlFor { get => GetString("for"); set => SetString("for", value); }

    public IHtmlElement? Control => HasAttribute("for") ?
        FindById(GetAttribute("for")) is HtmlElement element && IsLabelable(element) ? element : null :
        GetDescendants().OfType<HtmlElement>().FirstOrDefault(IsLabelable);

    /// <summary>
    /// Gets the labels of the element's tree whose control it is.
    /// </summary>
    internal static INodeList GetLabels(HtmlElement element) =>
        new LiveNodeList(() => ((Node)element.GetRoot()).GetDescendants().OfType<HtmlLabelElement>().Where(m => m.Control == element));

    private static Boolean IsLabelable(HtmlElement element) =>
        element is HtmlButtonElement or HtmlKeygenElement or HtmlMeterElement or HtmlOutputElement or HtmlProgressElement or
            HtmlSelectElement or HtmlTextAreaElement or HtmlInputElement { Type: not "hidden" };
}
