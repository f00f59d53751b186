namespace AngleSharp.Dom;

using AngleSharp.Dom.Events;

/// <summary>
/// The event handler properties of a document (IGlobalEventHandlers and onreadystatechange): each
/// adds or removes a listener of its event on the document.
/// </summary>
public partial class Document
{
    /// <inheritdoc />
    public event DomEventHandler Aborted { add => AddEventListener("abort", value, false); remove => RemoveEventListener("abort", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Blurred { add => AddEventListener("blur", value, false); remove => RemoveEventListener("blur", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Cancelled { add => AddEventListener("cancel", value, false); remove => RemoveEventListener("cancel", value, false); }

    /// <inheritdoc />
    public event DomEventHandler CanPlay { add => AddEventListener("canplay", value, false); remove => RemoveEventListener("canplay", value, false); }

    /// <inheritdoc />
    public event DomEventHandler CanPlayThrough { add => AddEventListener("canplaythrough", value, false); remove => RemoveEventListener("canplaythrough", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Changed { add => AddEventListener("change", value, false); remove => RemoveEventListener("change", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Clicked { add => AddEventListener("click", value, false); remove => RemoveEventListener("click", value, false); }

    /// <inheritdoc />
    public event DomEventHandler CueChanged { add => AddEventListener("cuechange", value, false); remove => RemoveEventListener("cuechange", value, false); }

    /// <inheritdoc />
    public event DomEventHandler DoubleClick { add => AddEventListener("dblclick", value, false); remove => RemoveEventListener("dblclick", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Drag { add => AddEventListener("drag", value, false); remove => RemoveEventListener("drag", value, false); }

    /// <inheritdoc />
    public event DomEventHandler DragEnd { add => AddEventListener("dragend", value, false); remove => RemoveEventListener("dragend", value, false); }

    /// <inheritdoc />
    public event DomEventHandler DragEnter { add => AddEventListener("dragenter", value, false); remove => RemoveEventListener("dragenter", value, false); }

    /// <inheritdoc />
    public event DomEventHandler DragExit { add => AddEventListener("dragexit", value, false); remove => RemoveEventListener("dragexit", value, false); }

    /// <inheritdoc />
    public event DomEventHandler DragLeave { add => AddEventListener("dragleave", value, false); remove => RemoveEventListener("dragleave", value, false); }

    /// <inheritdoc />
    public event DomEventHandler DragOver { add => AddEventListener("dragover", value, false); remove => RemoveEventListener("dragover", value, false); }

    /// <inheritdoc />
    public event DomEventHandler DragStart { add => AddEventListener("dragstart", value, false); remove => RemoveEventListener("dragstart", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Dropped { add => AddEventListener("drop", value, false); remove => RemoveEventListener("drop", value, false); }

    /// <inheritdoc />
    public event DomEventHandler DurationChanged { add => AddEventListener("durationchange", value, false); remove => RemoveEventListener("durationchange", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Emptied { add => AddEventListener("emptied", value, false); remove => RemoveEventListener("emptied", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Ended { add => AddEventListener("ended", value, false); remove => RemoveEventListener("ended", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Error { add => AddEventListener("error", value, false); remove => RemoveEventListener("error", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Focused { add => AddEventListener("focus", value, false); remove => RemoveEventListener("focus", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Input { add => AddEventListener("input", value, false); remove => RemoveEventListener("input", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Invalid { add => AddEventListener("invalid", value, false); remove => RemoveEventListener("invalid", value, false); }

    /// <inheritdoc />
    public event DomEventHandler KeyDown { add => AddEventListener("keydown", value, false); remove => RemoveEventListener("keydown", value, false); }

    /// <inheritdoc />
    public event DomEventHandler KeyPress { add => AddEventListener("keypress", value, false); remove => RemoveEventListener("keypress", value, false); }

    /// <inheritdoc />
    public event DomEventHandler KeyUp { add => AddEventListener("keyup", value, false); remove => RemoveEventListener("keyup", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Loaded { add => AddEventListener("load", value, false); remove => RemoveEventListener("load", value, false); }

    /// <inheritdoc />
    public event DomEventHandler LoadedData { add => AddEventListener("loadeddata", value, false); remove => RemoveEventListener("loadeddata", value, false); }

    /// <inheritdoc />
    public event DomEventHandler LoadedMetadata { add => AddEventListener("loadedmetadata", value, false); remove => RemoveEventListener("loadedmetadata", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Loading { add => AddEventListener("loadstart", value, false); remove => RemoveEventListener("loadstart", value, false); }

    /// <inheritdoc />
    public event DomEventHandler MouseDown { add => AddEventListener("mousedown", value, false); remove => RemoveEventListener("mousedown", value, false); }

    /// <inheritdoc />
    public event DomEventHandler MouseEnter { add => AddEventListener("mouseenter", value, false); remove => RemoveEventListener("mouseenter", value, false); }

    /// <inheritdoc />
    public event DomEventHandler MouseLeave { add => AddEventListener("mouseleave", value, false); remove => RemoveEventListener("mouseleave", value, false); }

    /// <inheritdoc />
    public event DomEventHandler MouseMove { add => AddEventListener("mousemove", value, false); remove => RemoveEventListener("mousemove", value, false); }

    /// <inheritdoc />
    public event DomEventHandler MouseOut { add => AddEventListener("mouseout", value, false); remove => RemoveEventListener("mouseout", value, false); }

    /// <inheritdoc />
    public event DomEventHandler MouseOver { add => AddEventListener("mouseover", value, false); remove => RemoveEventListener("mouseover", value, false); }

    /// <inheritdoc />
    public event DomEventHandler MouseUp { add => AddEventListener("mouseup", value, false); remove => RemoveEventListener("mouseup", value, false); }

    /// <inheritdoc />
    public event DomEventHandler MouseWheel { add => AddEventListener("mousewheel", value, false); remove => RemoveEventListener("mousewheel", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Paused { add => AddEventListener("pause", value, false); remove => RemoveEventListener("pause", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Played { add => AddEventListener("play", value, false); remove => RemoveEventListener("play", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Playing { add => AddEventListener("playing", value, false); remove => RemoveEventListener("playing", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Progress { add => AddEventListener("progress", value, false); remove => RemoveEventListener("progress", value, false); }

    /// <inheritdoc />
    public event DomEventHandler RateChanged { add => AddEventListener("ratechange", value, false); remove => RemoveEventListener("ratechange", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Resetted { add => AddEventListener("reset", value, false); remove => RemoveEventListener("reset", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Resized { add => AddEventListener("resize", value, false); remove => RemoveEventListener("resize", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Scrolled { add => AddEventListener("scroll", value, false); remove => RemoveEventListener("scroll", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Seeked { add => AddEventListener("seeked", value, false); remove => RemoveEventListener("seeked", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Seeking { add => AddEventListener("seeking", value, false); remove => RemoveEventListener("seeking", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Selected { add => AddEventListener("select", value, false); remove => RemoveEventListener("select", value, false); }

    /// <inheritdoc />
    public event DomEventHandler BeforeToggle { add => AddEventListener("beforetoggle", value, false); remove => RemoveEventListener("beforetoggle", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Shown { add => AddEventListener("show", value, false); remove => RemoveEventListener("show", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Stalled { add => AddEventListener("stalled", value, false); remove => RemoveEventListener("stalled", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Submitted { add => AddEventListener("submit", value, false); remove => RemoveEventListener("submit", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Suspended { add => AddEventListener("suspend", value, false); remove => RemoveEventListener("suspend", value, false); }

    /// <inheritdoc />
    public event DomEventHandler TimeUpdated { add => AddEventListener("timeupdate", value, false); remove => RemoveEventListener("timeupdate", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Toggled { add => AddEventListener("toggle", value, false); remove => RemoveEventListener("toggle", value, false); }

    /// <inheritdoc />
    public event DomEventHandler VolumeChanged { add => AddEventListener("volumechange", value, false); remove => RemoveEventListener("volumechange", value, false); }

    /// <inheritdoc />
    public event DomEventHandler Waiting { add => AddEventListener("waiting", value, false); remove => RemoveEventListener("waiting", value, false); }

    /// <inheritdoc />
    public event DomEventHandler ReadyStateChanged { add => AddEventListener("readystatechange", value, false); remove => RemoveEventListener("readystatechange", value, false); }
}
