namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;

public partial class HtmlElement
{
    /// <summary>
    /// Adds or removes a listener of the abort event.
    /// </summary>
    public event DomEventHandler Aborted
    {
        add => AddEventListener("abort", value);
        remove => RemoveEventListener("abort", value);
    }

    /// <summary>
    /// Adds or removes a listener of the blur event.
    /// </summary>
    public event DomEventHandler Blurred
    {
        add => AddEventListener("blur", value);
        remove => RemoveEventListener("blur", value);
    }

    /// <summary>
    /// Adds or removes a listener of the cancel event.
    /// </summary>
    public event DomEventHandler Cancelled
    {
        add => AddEventListener("cancel", value);
        remove => RemoveEventListener("cancel", value);
    }

    /// <summary>
    /// Adds or removes a listener of the canplay event.
    /// </summary>
    public event DomEventHandler CanPlay
    {
        add => AddEventListener("canplay", value);
        remove => RemoveEventListener("canplay", value);
    }

    /// <summary>
    /// Adds or removes a listener of the canplaythrough event.
    /// </summary>
    public event DomEventHandler CanPlayThrough
    {
        add => AddEventListener("canplaythrough", value);
        remove => RemoveEventListener("canplaythrough", value);
    }

    /// <summary>
    /// Adds or removes a listener of the change event.
    /// </summary>
    public event DomEventHandler Changed
    {
        add => AddEventListener("change", value);
        remove => RemoveEventListener("change", value);
    }

    /// <summary>
    /// Adds or removes a listener of the click event.
    /// </summary>
    public event DomEventHandler Clicked
    {
        add => AddEventListener("click", value);
        remove => RemoveEventListener("click", value);
    }

    /// <summary>
    /// Adds or removes a listener of the cuechange event.
    /// </summary>
    public event DomEventHandler CueChanged
    {
        add => AddEventListener("cuechange", value);
        remove => RemoveEventListener("cuechange", value);
    }

    /// <summary>
    /// Adds or removes a listener of the dblclick event.
    /// </summary>
    public event DomEventHandler DoubleClick
    {
        add => AddEventListener("dblclick", value);
        remove => RemoveEventListener("dblclick", value);
    }

    /// <summary>
    /// Adds or removes a listener of the drag event.
    /// </summary>
    public event DomEventHandler Drag
    {
        add => AddEventListener("drag", value);
        remove => RemoveEventListener("drag", value);
    }

    /// <summary>
    /// Adds or removes a listener of the dragend event.
    /// </summary>
    public event DomEventHandler DragEnd
    {
        add => AddEventListener("dragend", value);
        remove => RemoveEventListener("dragend", value);
    }

    /// <summary>
    /// Adds or removes a listener of the dragenter event.
    /// </summary>
    public event DomEventHandler DragEnter
    {
        add => AddEventListener("dragenter", value);
        remove => RemoveEventListener("dragenter", value);
    }

    /// <summary>
    /// Adds or removes a listener of the dragexit event.
    /// </summary>
    public event DomEventHandler DragExit
    {
        add => AddEventListener("dragexit", value);
        remove => RemoveEventListener("dragexit", value);
    }

    /// <summary>
    /// Adds or removes a listener of the dragleave event.
    /// </summary>
    public event DomEventHandler DragLeave
    {
        add => AddEventListener("dragleave", value);
        remove => RemoveEventListener("dragleave", value);
    }

    /// <summary>
    /// Adds or removes a listener of the dragover event.
    /// </summary>
    public event DomEventHandler DragOver
    {
        add => AddEventListener("dragover", value);
        remove => RemoveEventListener("dragover", value);
    }

    /// <summary>
    /// Adds or removes a listener of the dragstart event.
    /// </summary>
    public event DomEventHandler DragStart
    {
        add => AddEventListener("dragstart", value);
        remove => RemoveEventListener("dragstart", value);
    }

    /// <summary>
    /// Adds or removes a listener of the drop event.
    /// </summary>
    public event DomEventHandler Dropped
    {
        add => AddEventListener("drop", value);
        remove => RemoveEventListener("drop", value);
    }

    /// <summary>
    /// Adds or removes a listener of the durationchange event.
    /// </summary>
    public event DomEventHandler DurationChanged
    {
        add => AddEventListener("durationchange", value);
        remove => RemoveEventListener("durationchange", value);
    }

    /// <summary>
    /// Adds or removes a listener of the emptied event.
    /// </summary>
    public event DomEventHandler Emptied
    {
        add => AddEventListener("emptied", value);
        remove => RemoveEventListener("emptied", value);
    }

    /// <summary>
    /// Adds or removes a listener of the ended event.
    /// </summary>
    public event DomEventHandler Ended
    {
        add => AddEventListener("ended", value);
        remove => RemoveEventListener("ended", value);
    }

    /// <summary>
    /// Adds or removes a listener of the error event.
    /// </summary>
    public event DomEventHandler Error
    {
        add => AddEventListener("error", value);
        remove => RemoveEventListener("error", value);
    }

    /// <summary>
    /// Adds or removes a listener of the focus event.
    /// </summary>
    public event DomEventHandler Focused
    {
        add => AddEventListener("focus", value);
        remove => RemoveEventListener("focus", value);
    }

    /// <summary>
    /// Adds or removes a listener of the input event.
    /// </summary>
    public event DomEventHandler Input
    {
        add => AddEventListener("input", value);
        remove => RemoveEventListener("input", value);
    }

    /// <summary>
    /// Adds or removes a listener of the invalid event.
    /// </summary>
    public event DomEventHandler Invalid
    {
        add => AddEventListener("invalid", value);
        remove => RemoveEventListener("invalid", value);
    }

    /// <summary>
    /// Adds or removes a listener of the keydown event.
    /// </summary>
    public event DomEventHandler KeyDown
    {
        add => AddEventListener("keydown", value);
        remove => RemoveEventListener("keydown", value);
    }

    /// <summary>
    /// Adds or removes a listener of the keypress event.
    /// </summary>
    public event DomEventHandler KeyPress
    {
        add => AddEventListener("keypress", value);
        remove => RemoveEventListener("keypress", value);
    }

    /// <summary>
    /// Adds or removes a listener of the keyup event.
    /// </summary>
    public event DomEventHandler KeyUp
    {
        add => AddEventListener("keyup", value);
        remove => RemoveEventListener("keyup", value);
    }

    /// <summary>
    /// Adds or removes a listener of the load event.
    /// </summary>
    public event DomEventHandler Loaded
    {
        add => AddEventListener("load", value);
        remove => RemoveEventListener("load", value);
    }

    /// <summary>
    /// Adds or removes a listener of the loadeddata event.
    /// </summary>
    public event DomEventHandler LoadedData
    {
        add => AddEventListener("loadeddata", value);
        remove => RemoveEventListener("loadeddata", value);
    }

    /// <summary>
    /// Adds or removes a listener of the loadedmetadata event.
    /// </summary>
    public event DomEventHandler LoadedMetadata
    {
        add => AddEventListener("loadedmetadata", value);
        remove => RemoveEventListener("loadedmetadata", value);
    }

    /// <summary>
    /// Adds or removes a listener of the loadstart event.
    /// </summary>
    public event DomEventHandler Loading
    {
        add => AddEventListener("loadstart", value);
        remove => RemoveEventListener("loadstart", value);
    }

    /// <summary>
    /// Adds or removes a listener of the mousedown event.
    /// </summary>
    public event DomEventHandler MouseDown
    {
        add => AddEventListener("mousedown", value);
        remove => RemoveEventListener("mousedown", value);
    }

    /// <summary>
    /// Adds or removes a listener of the mouseenter event.
    /// </summary>
    public event DomEventHandler MouseEnter
    {
        add => AddEventListener("mouseenter", value);
        remove => RemoveEventListener("mouseenter", value);
    }

    /// <summary>
    /// Adds or removes a listener of the mouseleave event.
    /// </summary>
    public event DomEventHandler MouseLeave
    {
        add => AddEventListener("mouseleave", value);
        remove => RemoveEventListener("mouseleave", value);
    }

    /// <summary>
    /// Adds or removes a listener of the mousemove event.
    /// </summary>
    public event DomEventHandler MouseMove
    {
        add => AddEventListener("mousemove", value);
        remove => RemoveEventListener("mousemove", value);
    }

    /// <summary>
    /// Adds or removes a listener of the mouseout event.
    /// </summary>
    public event DomEventHandler MouseOut
    {
        add => AddEventListener("mouseout", value);
        remove => RemoveEventListener("mouseout", value);
    }

    /// <summary>
    /// Adds or removes a listener of the mouseover event.
    /// </summary>
    public event DomEventHandler MouseOver
    {
        add => AddEventListener("mouseover", value);
        remove => RemoveEventListener("mouseover", value);
    }

    /// <summary>
    /// Adds or removes a listener of the mouseup event.
    /// </summary>
    public event DomEventHandler MouseUp
    {
        add => AddEventListener("mouseup", value);
        remove => RemoveEventListener("mouseup", value);
    }

    /// <summary>
    /// Adds or removes a listener of the mousewheel event.
    /// </summary>
    public event DomEventHandler MouseWheel
    {
        add => AddEventListener("mousewheel", value);
        remove => RemoveEventListener("mousewheel", value);
    }

    /// <summary>
    /// Adds or removes a listener of the pause event.
    /// </summary>
    public event DomEventHandler Paused
    {
        add => AddEventListener("pause", value);
        remove => RemoveEventListener("pause", value);
    }

    /// <summary>
    /// Adds or removes a listener of the play event.
    /// </summary>
    public event DomEventHandler Played
    {
        add => AddEventListener("play", value);
        remove => RemoveEventListener("play", value);
    }

    /// <summary>
    /// Adds or removes a listener of the playing event.
    /// </summary>
    public event DomEventHandler Playing
    {
        add => AddEventListener("playing", value);
        remove => RemoveEventListener("playing", value);
    }

    /// <summary>
    /// Adds or removes a listener of the progress event.
    /// </summary>
    public event DomEventHandler Progress
    {
        add => AddEventListener("progress", value);
        remove => RemoveEventListener("progress", value);
    }

    /// <summary>
    /// Adds or removes a listener of the ratechange event.
    /// </summary>
    public event DomEventHandler RateChanged
    {
        add => AddEventListener("ratechange", value);
        remove => RemoveEventListener("ratechange", value);
    }

    /// <summary>
    /// Adds or removes a listener of the reset event.
    /// </summary>
    public event DomEventHandler Resetted
    {
        add => AddEventListener("reset", value);
        remove => RemoveEventListener("reset", value);
    }

    /// <summary>
    /// Adds or removes a listener of the resize event.
    /// </summary>
    public event DomEventHandler Resized
    {
        add => AddEventListener("resize", value);
        remove => RemoveEventListener("resize", value);
    }

    /// <summary>
    /// Adds or removes a listener of the scroll event.
    /// </summary>
    public event DomEventHandler Scrolled
    {
        add => AddEventListener("scroll", value);
        remove => RemoveEventListener("scroll", value);
    }

    /// <summary>
    /// Adds or removes a listener of the seeked event.
    /// </summary>
    public event DomEventHandler Seeked
    {
        add => AddEventListener("seeked", value);
        remove => RemoveEventListener("seeked", value);
    }

    /// <summary>
    /// Adds or removes a listener of the seeking event.
    /// </summary>
    public event DomEventHandler Seeking
    {
        add => AddEventListener("seeking", value);
        remove => RemoveEventListener("seeking", value);
    }

    /// <summary>
    /// Adds or removes a listener of the select event.
    /// </summary>
    public event DomEventHandler Selected
    {
        add => AddEventListener("select", value);
        remove => RemoveEventListener("select", value);
    }

    /// <summary>
    /// Adds or removes a listener of the beforetoggle event.
    /// </summary>
    public event DomEventHandler BeforeToggle
    {
        add => AddEventListener("beforetoggle", value);
        remove => RemoveEventListener("beforetoggle", value);
    }

    /// <summary>
    /// Adds or removes a listener of the show event.
    /// </summary>
    public event DomEventHandler Shown
    {
        add => AddEventListener("show", value);
        remove => RemoveEventListener("show", value);
    }

    /// <summary>
    /// Adds or removes a listener of the stalled event.
    /// </summary>
    public event DomEventHandler Stalled
    {
        add => AddEventListener("stalled", value);
        remove => RemoveEventListener("stalled", value);
    }

    /// <summary>
    /// Adds or removes a listener of the submit event.
    /// </summary>
    public event DomEventHandler Submitted
    {
        add => AddEventListener("submit", value);
        remove => RemoveEventListener("submit", value);
    }

    /// <summary>
    /// Adds or removes a listener of the suspend event.
    /// </summary>
    public event DomEventHandler Suspended
    {
        add => AddEventListener("suspend", value);
        remove => RemoveEventListener("suspend", value);
    }

    /// <summary>
    /// Adds or removes a listener of the timeupdate event.
    /// </summary>
    public event DomEventHandler TimeUpdated
    {
        add => AddEventListener("timeupdate", value);
        remove => RemoveEventListener("timeupdate", value);
    }

    /// <summary>
    /// Adds or removes a listener of the toggle event.
    /// </summary>
    public event DomEventHandler Toggled
    {
        add => AddEventListener("toggle", value);
        remove => RemoveEventListener("toggle", value);
    }

    /// <summary>
    /// Adds or removes a listener of the volumechange event.
    /// </summary>
    public event DomEventHandler VolumeChanged
    {
        add => AddEventListener("volumechange", value);
        remove => RemoveEventListener("volumechange", value);
    }

    /// <summary>
    /// Adds or removes a listener of the waiting event.
    /// </summary>
    public event DomEventHandler Waiting
    {
        add => AddEventListener("waiting", value);
        remove => RemoveEventListener("waiting", value);
    }
}
