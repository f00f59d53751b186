namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using System;

/// <summary>
/// The dialog element: shown by its open attribute, modal when shown by showModal; close fires a
/// close event.
/// </summary>
sealed class HtmlDialogElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlDialogElement
{
    public Boolean Open { get => HasAttribute("open"); set => SetBooleanAttribute("open", value); }

    public String? ReturnValue { get; set; } = String.Empty;

    /// <summary>
    /// Gets if the dialog was shown by showModal and is not closed since.
    /// </summary>
    internal Boolean IsModal { get; private set; }

    public void Show(IElement? anchor = null)
    {
        if (Open && IsModal)
        {
            throw new DomException(DomError.InvalidState);
        }

        Open = true;
    }

    public void ShowModal(IElement? anchor = null)
    {
        if (Open && !IsModal || !this.IsConnected())
        {
            throw new DomException(DomError.InvalidState);
        }
        else if (!Open)
        {
            Open = true;
            IsModal = true;
        }
    }

    public void Close(String? returnValue = null)
    {
        if (Open)
        {
            Open = false;
            IsModal = false;
            ReturnValue = returnValue ?? ReturnValue;
            Dispatch(new Event("close"));
        }
    }
}
