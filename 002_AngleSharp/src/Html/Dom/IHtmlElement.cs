namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using System;

/// <summary>
/// An element of an HTML document.
/// </summary>
[DomName("HTMLElement")]
public interface IHtmlElement : IElement, IGlobalEventHandlers
{
    /// <summary>
    /// Gets or sets the language.
    /// </summary>
    [DomName("lang")]
    String? Language { get; set; }

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    [DomName("title")]
    String? Title { get; set; }

    /// <summary>
    /// Gets or sets the text direction.
    /// </summary>
    [DomName("dir")]
    String? Direction { get; set; }

    /// <summary>
    /// Gets the dataset.
    /// </summary>
    [DomName("dataset")]
    [DomSameObject]
    IStringMap Dataset { get; }

    /// <summary>
    /// Gets or sets the translate flag.
    /// </summary>
    [DomName("translate")]
    Boolean IsTranslated { get; set; }

    /// <summary>
    /// Gets or sets the position in the tab order.
    /// </summary>
    [DomName("tabIndex")]
    Int32 TabIndex { get; set; }

    /// <summary>
    /// Gets or sets the spellcheck flag.
    /// </summary>
    [DomName("spellcheck")]
    Boolean IsSpellChecked { get; set; }

    /// <summary>
    /// Gets or sets the content editable.
    /// </summary>
    [DomName("contentEditable")]
    String ContentEditable { get; set; }

    /// <summary>
    /// Gets the is content editable flag.
    /// </summary>
    [DomName("isContentEditable")]
    Boolean IsContentEditable { get; }

    /// <summary>
    /// Gets or sets the hidden flag.
    /// </summary>
    [DomName("hidden")]
    Boolean IsHidden { get; set; }

    /// <summary>
    /// Gets or sets the draggable flag.
    /// </summary>
    [DomName("draggable")]
    Boolean IsDraggable { get; set; }

    /// <summary>
    /// Gets or sets the access key.
    /// </summary>
    [DomName("accessKey")]
    String AccessKey { get; set; }

    /// <summary>
    /// Gets the label of the access key.
    /// </summary>
    [DomName("accessKeyLabel")]
    String AccessKeyLabel { get; }

    /// <summary>
    /// Gets or sets the context menu.
    /// </summary>
    [DomName("contextMenu")]
    IHtmlMenuElement? ContextMenu { get; set; }

    /// <summary>
    /// Gets the dropzone.
    /// </summary>
    [DomName("dropzone")]
    [DomPutForwards("value")]
    ISettableTokenList DropZone { get; }

    /// <summary>
    /// Gets the popover state.
    /// </summary>
    [DomName("popover")]
    [DomAccessor(Accessors.Getter)]
    String? GetPopover();

    /// <summary>
    /// Sets the popover state.
    /// </summary>
    [DomName("popover")]
    [DomAccessor(Accessors.Setter)]
    void SetPopover(String? value);

    /// <summary>
    /// Simulates a click on the element.
    /// </summary>
    [DomName("click")]
    void DoClick();

    /// <summary>
    /// Focuses the element.
    /// </summary>
    [DomName("focus")]
    void DoFocus();

    /// <summary>
    /// Removes the focus from the element.
    /// </summary>
    [DomName("blur")]
    void DoBlur();

    /// <summary>
    /// Checks the spelling of the element.
    /// </summary>
    [DomName("forceSpellCheck")]
    void DoSpellCheck();

    /// <summary>
    /// Returns the internals of the custom element.
    /// </summary>
    [DomName("attachInternals")]
    ElementInternals AttachInternals();

    /// <summary>
    /// Shows the popover.
    /// </summary>
    [DomName("showPopover")]
    void ShowPopover();

    /// <summary>
    /// Hides the popover.
    /// </summary>
    [DomName("hidePopover")]
    void HidePopover();

    /// <summary>
    /// Toggles the popover and returns if it is now shown.
    /// </summary>
    [DomName("togglePopover")]
    Boolean TogglePopover(Boolean? force = null);
}
