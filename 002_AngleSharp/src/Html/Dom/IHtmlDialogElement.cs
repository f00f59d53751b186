namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The dialog element.
/// </summary>
[DomName("HTMLDialogElement")]
public interface IHtmlDialogElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the open flag.
    /// </summary>
    [DomName("open")]
    Boolean Open { get; set; }

    /// <summary>
    /// Gets or sets the return value.
    /// </summary>
    [DomName("returnValue")]
    String? ReturnValue { get; set; }

    /// <summary>
    /// Shows the dialog.
    /// </summary>
    [DomName("show")]
    void Show(IElement? anchor = null);

    /// <summary>
    /// Shows the dialog as a modal one.
    /// </summary>
    [DomName("showModal")]
    void ShowModal(IElement? anchor = null);

    /// <summary>
    /// Closes the dialog with the given return value.
    /// </summary>
    [DomName("close")]
    void Close(String? returnValue = null);
}
