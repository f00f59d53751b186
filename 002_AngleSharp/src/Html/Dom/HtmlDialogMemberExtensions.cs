namespace AngleSharp.Html.Dom;

using System;

/// <summary>
/// The modal state of a dialog, which its interface does not hold: the :modal selector reads it.
/// </summary>
public static class HtmlDialogMemberExtensions
{
    /// <summary>
    /// Gets if the dialog is shown by showModal and not closed since.
    /// </summary>
    public static Boolean GetIsModal(IHtmlDialogElement dialog) => dialog is HtmlDialogElement { IsModal: true };
}
