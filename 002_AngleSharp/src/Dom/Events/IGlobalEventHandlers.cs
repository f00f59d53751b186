namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// The event handlers shared by elements, documents and windows. Each adds or removes a
/// listener of its event on the target.
/// </summary>
[DomName("GlobalEventHandlers")]
[DomNoInterfaceObject]
public interface IGlobalEventHandlers : IEventTarget
{
    /// <summary>
    /// Fired on the abort event.
    /// </summary>
    [DomName("onabort")]
    event DomEventHandler Aborted { add => AddEventListener("abort", value); remove => RemoveEventListener("abort", value); }

    /// <summary>
    /// Fired on the blur event.
    /// </summary>
    [DomName("onblur")]
    event DomEventHandler Blurred { add => AddEventListener("blur", value); remove => RemoveEventListener("blur", value); }

    /// <summary>
    /// Fired on the cancel event.
    /// </summary>
    [DomName("oncancel")]
    event DomEventHandler Cancelled { add => AddEventListener("cancel", value); remove => RemoveEventListener("cancel", value); }

    /// <summary>
    /// Fired on the canplay event.
    /// </summary>
    [DomName("oncanplay")]
    event DomEventHandler CanPlay { add => AddEventListener("canplay", value); remove => RemoveEventListener("canplay", value); }

    /// <summary>
    /// Fired on the canplaythrough event.
    /// </summary>
    [DomName("oncanplaythrough")]
    event DomEventHandler CanPlayThrough { add => AddEventListener("canplaythrough", value); remove => RemoveEventListener("canplaythrough", value); }

    /// <summary>
    /// Fired on the change event.
    /// </summary>
    [DomName("onchange")]
    event DomEventHandler Changed { add => AddEventListener("change", value); remove => RemoveEventListener("change", value); }

    /// <summary>
    /// Fired on the click event.
    /// </summary>
    [DomName("onclick")]
    event DomEventHandler Clicked { add => AddEventListener("click", value); remove => RemoveEventListener("click", value); }

    /// <summary>
    /// Fired on the cuechange event.
    /// </summary>
    [DomName("oncuechange")]
    event DomEventHandler CueChanged { add => AddEventListener("cuechange", value); remove => RemoveEventListener("cuechange", value); }

    /// <summary>
    /// Fired on the dblclick event.
    /// </summary>
    [DomName("ondblclick")]
    event DomEventHandler DoubleClick { add => AddEventListener("dblclick", value); remove => RemoveEventListener("dblclick", value); }

    /// <summary>
    /// Fired on the drag event.
    /// </summary>
    [DomName("ondrag")]
    event DomEventHandler Drag { add => AddEventListener("drag", value); remove => RemoveEventListener("drag", value); }

    /// <summary>
    /// Fired on the dragend event.
    /// </summary>
    [DomName("ondragend")]
    event DomEventHandler DragEnd { add => AddEventListener("dragend", value); remove => RemoveEventListener("dragend", value); }

    /// <summary>
    /// Fired on the dragenter event.
    /// </summary>
    [DomName("ondragenter")]
    event DomEventHandler DragEnter { add => AddEventListener("dragenter", value); remove => RemoveEventListener("dragenter", value); }

    /// <summary>
    /// Fired on the dragexit event.
    /// </summary>
    [DomName("ondragexit")]
    event DomEventHandler DragExit { add => AddEventListener("dragexit", value); remove => RemoveEventListener("dragexit", value); }

    /// <summary>
    /// Fired on the dragleave event.
    /// </summary>
    [DomName("ondragleave")]
    event DomEventHandler DragLeave { add => AddEventListener("dragleave", value); remove => RemoveEventListener("dragleave", value); }

    /// <summary>
    /// Fired on the dragover event.
    /// </summary>
    [DomName("ondragover")]
    event DomEventHandler DragOver { add => AddEventListener("dragover", value); remove => RemoveEventListener("dragover", value); }

    /// <summary>
    /// Fired on the dragstart event.
    /// </summary>
    [DomName("ondragstart")]
    event DomEventHandler DragStart { add => AddEventListener("dragstart", value); remove => RemoveEventListener("dragstart", value); }

    /// <summary>
    /// Fired on the drop event.
    /// </summary>
    [DomName("ondrop")]
    event DomEventHandler Dropped { add => AddEventListener("drop", value); remove => RemoveEventListener("drop", value); }

    /// <summary>
    /// Fired on the durationchange event.
    /// </summary>
    [DomName("ondurationchange")]
    event DomEventHandler DurationChanged { add => AddEventListener("durationchange", value); remove => RemoveEventListener("durationchange", value); }

    /// <summary>
    /// Fired on the emptied event.
    /// </summary>
    [DomName("onemptied")]
    event DomEventHandler Emptied { add => AddEventListener("emptied", value); remove => RemoveEventListener("emptied", value); }

    /// <summary>
    /// Fired on the ended event.
    /// </summary>
    [DomName("onended")]
    event DomEventHandler Ended { add => AddEventListener("ended", value); remove => RemoveEventListener("ended", value); }

    /// <summary>
    /// Fired on the error event.
    /// </summary>
    [DomName("onerror")]
    event DomEventHandler Error { add => AddEventListener("error", value); remove => RemoveEventListener("error", value); }

    /// <summary>
    /// Fired on the focus event.
    /// </summary>
    [DomName("onfocus")]
    event DomEventHandler Focused { add => AddEventListener("focus", value); remove => RemoveEventListener("focus", value); }

    /// <summary>
    /// Fired on the input event.
    /// </summary>
    [DomName("oninput")]
    event DomEventHandler Input { add => AddEventListener("input", value); remove => RemoveEventListener("input", value); }

    /// <summary>
    /// Fired on the invalid event.
    /// </summary>
    [DomName("oninvalid")]
    event DomEventHandler Invalid { add => AddEventListener("invalid", value); remove => RemoveEventListener("invalid", value); }

    /// <summary>
    /// Fired on the keydown event.
    /// </summary>
    [DomName("onkeydown")]
    event DomEventHandler KeyDown { add => AddEventListener("keydown", value); remove => RemoveEventListener("keydown", value); }

    /// <summary>
    /// Fired on the keypress event.
    /// </summary>
    [DomName("onkeypress")]
    event DomEventHandler KeyPress { add => AddEventListener("keypress", value); remove => RemoveEventListener("keypress", value); }

    /// <summary>
    /// Fired on the keyup event.
    /// </summary>
    [DomName("onkeyup")]
    event DomEventHandler KeyUp { add => AddEventListener("keyup", value); remove => RemoveEventListener("keyup", value); }

    /// <summary>
    /// Fired on the load event.
    /// </summary>
    [DomName("onload")]
    event DomEventHandler Loaded { add => AddEventListener("load", value); remove => RemoveEventListener("load", value); }

    /// <summary>
    /// Fired on the loadeddata event.
    /// </summary>
    [DomName("onloadeddata")]
    event DomEventHandler LoadedData { add => AddEventListener("loadeddata", value); remove => RemoveEventListener("loadeddata", value); }

    /// <summary>
    /// Fired on the loadedmetadata event.
    /// </summary>
    [DomName("onloadedmetadata")]
    event DomEventHandler LoadedMetadata { add => AddEventListener("loadedmetadata", value); remove => RemoveEventListener("loadedmetadata", value); }

    /// <summary>
    /// Fired on the loadstart event.
    /// </summary>
    [DomName("onloadstart")]
    event DomEventHandler Loading { add => AddEventListener("loadstart", value); remove => RemoveEventListener("loadstart", value); }

    /// <summary>
    /// Fired on the mousedown event.
    /// </summary>
    [DomName("onmousedown")]
    event DomEventHandler MouseDown { add => AddEventListener("mousedown", value); remove => RemoveEventListener("mousedown", value); }

    /// <summary>
    /// Fired on the mouseenter event.
    /// </summary>
    [DomName("onmouseenter")]
    event DomEventHandler MouseEnter { add => AddEventListener("mouseenter", value); remove => RemoveEventListener("mouseenter", value); }

    /// <summary>
    /// Fired on the mouseleave event.
    /// </summary>
    [DomName("onmouseleave")]
    event DomEventHandler MouseLeave { add => AddEventListener("mouseleave", value); remove => RemoveEventListener("mouseleave", value); }

    /// <summary>
    /// Fired on the mousemove event.
    /// </summary>
    [DomName("onmousemove")]
    event DomEventHandler MouseMove { add => AddEventListener("mousemove", value); remove => RemoveEventListener("mousemove", value); }

    /// <summary>
    /// Fired on the mouseout event.
    /// </summary>
    [DomName("onmouseout")]
    event DomEventHandler MouseOut { add => AddEventListener("mouseout", value); remove => RemoveEventListener("mouseout", value); }

    /// <summary>
    /// Fired on the mouseover event.
    /// </summary>
    [DomName("onmouseover")]
    event DomEventHandler MouseOver { add => AddEventListener("mouseover", value); remove => RemoveEventListener("mouseover", value); }

    /// <summary>
    /// Fired on the mouseup event.
    /// </summary>
    [DomName("onmouseup")]
    event DomEventHandler MouseUp { add => AddEventListener("mouseup", value); remove => RemoveEventListener("mouseup", value); }

    /// <summary>
    /// Fired on the mousewheel event.
    /// </summary>
    [DomName("onmousewheel")]
    event DomEventHandler MouseWheel { add => AddEventListener("mousewheel", value); remove => RemoveEventListener("mousewheel", value); }

    /// <summary>
    /// Fired on the pause event.
    /// </summary>
    [DomName("onpause")]
    event DomEventHandler Paused { add => AddEventListener("pause", value); remove => RemoveEventListener("pause", value); }

    /// <summary>
    /// Fired on the play event.
    /// </summary>
    [DomName("onplay")]
    event DomEventHandler Played { add => AddEventListener("play", value); remove => RemoveEventListener("play", value); }

    /// <summary>
    /// Fired on the playing event.
    /// </summary>
    [DomName("onplaying")]
    event DomEventHandler Playing { add => AddEventListener("playing", value); remove => RemoveEventListener("playing", value); }

    /// <summary>
    /// Fired on the progress event.
    /// </summary>
    [DomName("onprogress")]
    event DomEventHandler Progress { add => AddEventListener("progress", value); remove => RemoveEventListener("progress", value); }

    /// <summary>
    /// Fired on the ratechange event.
    /// </summary>
    [DomName("onratechange")]
    event DomEventHandler RateChanged { add => AddEventListener("ratechange", value); remove => RemoveEventListener("ratechange", value); }

    /// <summary>
    /// Fired on the reset event.
    /// </summary>
    [DomName("onreset")]
    event DomEventHandler Resetted { add => AddEventListener("reset", value); remove => RemoveEventListener("reset", value); }

    /// <summary>
    /// Fired on the resize event.
    /// </summary>
    [DomName("onresize")]
    event DomEventHandler Resized { add => AddEventListener("resize", value); remove => RemoveEventListener("resize", value); }

    /// <summary>
    /// Fired on the scroll event.
    /// </summary>
    [DomName("onscroll")]
    event DomEventHandler Scrolled { add => AddEventListener("scroll", value); remove => RemoveEventListener("scroll", value); }

    /// <summary>
    /// Fired on the seeked event.
    /// </summary>
    [DomName("onseeked")]
    event DomEventHandler Seeked { add => AddEventListener("seeked", value); remove => RemoveEventListener("seeked", value); }

    /// <summary>
    /// Fired on the seeking event.
    /// </summary>
    [DomName("onseeking")]
    event DomEventHandler Seeking { add => AddEventListener("seeking", value); remove => RemoveEventListener("seeking", value); }

    /// <summary>
    /// Fired on the select event.
    /// </summary>
    [DomName("onselect")]
    event DomEventHandler Selected { add => AddEventListener("select", value); remove => RemoveEventListener("select", value); }

    /// <summary>
    /// Fired on the beforetoggle event.
    /// </summary>
    [DomName("onbeforetoggle")]
    event DomEventHandler BeforeToggle { add => AddEventListener("beforetoggle", value); remove => RemoveEventListener("beforetoggle", value); }

    /// <summary>
    /// Fired on the show event.
    /// </summary>
    [DomName("onshow")]
    event DomEventHandler Shown { add => AddEventListener("show", value); remove => RemoveEventListener("show", value); }

    /// <summary>
    /// Fired on the stalled event.
    /// </summary>
    [DomName("onstalled")]
    event DomEventHandler Stalled { add => AddEventListener("stalled", value); remove => RemoveEventListener("stalled", value); }

    /// <summary>
    /// Fired on the submit event.
    /// </summary>
    [DomName("onsubmit")]
    event DomEventHandler Submitted { add => AddEventListener("submit", value); remove => RemoveEventListener("submit", value); }

    /// <summary>
    /// Fired on the suspend event.
    /// </summary>
    [DomName("onsuspend")]
    event DomEventHandler Suspended { add => AddEventListener("suspend", value); remove => RemoveEventListener("suspend", value); }

    /// <summary>
    /// Fired on the timeupdate event.
    /// </summary>
    [DomName("ontimeupdate")]
    event DomEventHandler TimeUpdated { add => AddEventListener("timeupdate", value); remove => RemoveEventListener("timeupdate", value); }

    /// <summary>
    /// Fired on the toggle event.
    /// </summary>
    [DomName("ontoggle")]
    event DomEventHandler Toggled { add => AddEventListener("toggle", value); remove => RemoveEventListener("toggle", value); }

    /// <summary>
    /// Fired on the volumechange event.
    /// </summary>
    [DomName("onvolumechange")]
    event DomEventHandler VolumeChanged { add => AddEventListener("volumechange", value); remove => RemoveEventListener("volumechange", value); }

    /// <summary>
    /// Fired on the waiting event.
    /// </summary>
    [DomName("onwaiting")]
    event DomEventHandler Waiting { add => AddEventListener("waiting", value); remove => RemoveEventListener("waiting", value); }
}
