namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using System;
using System.Linq;

/// <summary>
/// The form element: its listed elements are those whose form owner it is; submitting is a
/// stand-in.
/// </summary>
sealed partial class HtmlFormElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlFormElement
{
    internal static readonly String[] EncTypes = ["application/x-www-form-urlencoded", "multipart/form-data", "text/plain"];
    internal static readonly String[] Methods = ["get", "post", "dialog"];

    private HtmlFormControlsCollection? _elements;

    public String? AcceptCharset { get => GetString("accept-charset"); set => SetString("accept-charset", value); }
    public String Action { get => GetAction("action"); set => SetAttribute("action", value); }
    public String? Autocomplete { get => GetKeyword("autocomplete", "on", "on", "on", "off"); set => SetString("autocomplete", value); }
    public String Enctype { get => GetKeyword("enctype", EncTypes[0], EncTypes[0], EncTypes); set => SetAttribute("enctype", value); }
    public String Encoding { get => Enctype; set => Enctype = value; }
    public String Method { get => GetKeyword("method", "get", "get", Methods); set => SetAttribute("method", value); }
    public String? Name { get => GetString("name"); set => SetString("name", value); }
    public Boolean NoValidate { get => HasAttribute("novalidate"); set => SetBooleanAttribute("novalidate", value); }
    public String? Target { get => GetString("target"); set => SetString("target", value); }
    public Int32 Length => Elements.Length;

    /// <summary>
    /// Gets the listed elements of the form's tree whose form owner is this form, in tree order,
    /// without image buttons.
    /// </summary>
    public IHtmlFormControlsCollection Elements => _elements ??= new(() =>
        ((Node)this.GetRoot()).GetDescendants().OfType<HtmlFormControlElement>().Where(m => m.Form == this && m is not HtmlInputElement { Type: "image" }));

    public IElement? this[Int32 index] => Elements[index];

    public IElement? this[String name] => Elements[name];

    /// <summary>
    /// Fires a cancelable reset event, then resets every listed element.
    /// </summary>
    public void Reset()
    {
        var ev = new Event("reset", true, true);
        Dispatch(ev);

        if (!ev.IsDefaultPrevented)
        {
            foreach (var element in Elements.OfType<HtmlFormControlElement>())
            {
                element.Reset();
            }
        }
    }

    /// <summary>
    /// Checks every listed element, each invalid one firing its invalid event.
    /// </summary>
    public Boolean CheckValidity() => Elements.OfType<HtmlFormControlElement>().Count(m => !m.CheckValidity()) == 0;

    public Boolean ReportValidity() => CheckValidity();

    /// <summary>
    /// Gets the form owner of the element: the form that its form attribute names, else its
    /// nearest form ancestor.
    /// </summary>
    internal static IHtmlFormElement? GetOwner(HtmlElement element) => element.HasAttribute("form") ?
        element.FindById(element.GetAttribute("form")) as IHtmlFormElement : element.GetAncestors().OfType<IHtmlFormElement>().FirstOrDefault();
}
